/// <summary>
/// The main screen's red-dot reminders (Pad_MainGUI.RedBack's types): the arena's challenges left
/// light the activity button's dot (5; 1 is the guild's).
/// </summary>
public enum E_RedBack
{
	PVP = 5
}
