/// <summary>
/// A rich-man game log line. No caller reads a field of it yet.
/// </summary>
public class msg_richmanlog
{
}
