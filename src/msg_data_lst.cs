/// <summary>
/// A data list entry. No caller reads a field of it yet.
/// </summary>
public class msg_data_lst
{
}
