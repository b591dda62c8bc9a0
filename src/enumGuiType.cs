/// <summary>
/// Which GUI screen is drawn; NONE, the default value, is 0.
/// </summary>
public enum enumGuiType {
	NONE,
	HELP,
	ENDED
}
