// Stand-in for the Unity engine's coroutines, and its player loop that steps them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		private float resumeTime;
		private Coroutine awaited;
		private int lastFrame;

		// Never twice in one frame: one started in this frame waits for the next.
		internal bool Ready => !done && lastFrame != FrameStepper.frameCount && resumeTime <= Time.time && (awaited == null || awaited.done);

		internal void Advance() {
			lastFrame = FrameStepper.frameCount;
			if (!routine.MoveNext()) {
				done = true;
				return;
			}
			resumeTime = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
			awaited = routine.Current as Coroutine;
		}
	}

	// Not Unity's: the player loop. Each Step is one frame, in Unity's order: Awake, Start, Update,
	// coroutines, OnGUI. The host calls it with the frame's time and the buttons that went down.
	public static class FrameStepper {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static int frameCount;

		public static void Step(float deltaTime, params string[] buttons) {
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.buttonsDown = new HashSet<string>(buttons);
			foreach (var behaviour in Behaviours().Where(behaviour => !behaviour.awoken)) {
				behaviour.awoken = true;
				Call(behaviour, "Awake");
			}
			foreach (var behaviour in Behaviours().Where(behaviour => !behaviour.started)) {
				behaviour.started = true;
				if (Call(behaviour, "Start") is IEnumerator routine) {
					behaviour.StartCoroutine(routine);
				}
			}
			foreach (var behaviour in Behaviours()) {
				Call(behaviour, "Update");
			}
			for (var index = 0; index < coroutines.Count; index++) {
				if (coroutines[index].Ready) {
					coroutines[index].Advance();
				}
			}
			coroutines.RemoveAll(coroutine => coroutine.done);
			GUI.drawn.Clear();
			foreach (var behaviour in Behaviours()) {
				Call(behaviour, "OnGUI");
			}
		}

		// Empties the scene and starts the clock again.
		public static void Clear() {
			objects.Clear();
			coroutines.Clear();
			frameCount = 0;
			Time.time = 0;
		}

		private static List<MonoBehaviour> Behaviours() => objects.SelectMany(gameObject => gameObject.components).OfType<MonoBehaviour>().ToList();

		private static object Call(MonoBehaviour behaviour, string name) => behaviour.GetType()
			.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
			?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
	}
}
