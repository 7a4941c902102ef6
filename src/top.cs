/// <summary>
/// One top rank entry. Written and read inside the messages that carry it.
/// </summary>
public class top
{
	public string name;

	public void writebyte(BitsArray ms)
	{
		ms.write_str(name == null ? string.Empty : name);
	}

	public void readbyte(BitsArray buff)
	{
		name = buff.read_str();
	}
}
