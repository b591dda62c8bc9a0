// Plays the game in a terminal, doing the Unity player's part: the keys, the frame loop and the view.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

var theScene = GameScene.Build(Path.Combine(AppContext.BaseDirectory, "Help"));
var theClock = Stopwatch.StartNew();
var theLastTime = 0.0;
string theShownView = null;
Console.CursorVisible = false;
Console.Clear();
while (!Application.quitRequested) {
	var theButtons = new List<string>();
	while (Console.KeyAvailable) {
		theButtons.AddRange(ButtonsOf(Console.ReadKey(true)));
	}
	var theTime = theClock.Elapsed.TotalSeconds;
	FrameStepper.Step((float)(theTime - theLastTime), theButtons.ToArray());
	theLastTime = theTime;
	var theView = theScene.View();
	if (theView != theShownView) {
		// Home, each line cleared to its end, then the rest of the screen.
		Console.Write("\u001b[H" + theView.Replace("\n", "\u001b[K\n") + "\u001b[K\u001b[J");
		theShownView = theView;
	}
	Thread.Sleep(33);
}
Console.CursorVisible = true;
Console.WriteLine();

// The Input Manager's part. A key typed with Ctrl or Alt also puts Void down.
static IEnumerable<string>  ButtonsOf (ConsoleKeyInfo theKey){
	if ((theKey.Modifiers & (ConsoleModifiers.Control | ConsoleModifiers.Alt)) != 0) {
		yield return "Void";
	}
	if (theKey.Key == ConsoleKey.Spacebar) {
		yield return "Start";
	}
	if (theKey.Key == ConsoleKey.Escape) {
		yield return "Stop";
	}
	if (theKey.Key == ConsoleKey.H) {
		yield return "Help";
	}
	if (ConsoleKey.D0 <= theKey.Key && theKey.Key <= ConsoleKey.D9) {
		yield return "Digit" + (theKey.Key - ConsoleKey.D0);
	}
	if (ConsoleKey.NumPad0 <= theKey.Key && theKey.Key <= ConsoleKey.NumPad9) {
		yield return "Digit" + (theKey.Key - ConsoleKey.NumPad0);
	}
}
