/// <summary>
/// Game phases, numbered in list order from OPENING 0 to ENDED 8.
/// </summary>
public enum enumGamePhase {
	OPENING,
	READY,
	START,
	RUN,
	HELP,
	ENDING,
	ABORT,
	STOP,
	ENDED
}
