/// <summary>The main screen's red-dot reminders.</summary>
public enum E_RedBack
{
	PVP = 1
}
