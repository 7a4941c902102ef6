/// <summary>
/// A level monster's hp and respawn time. Written and read inside the messages that carry it.
/// </summary>
public class monC
{
	public uint mon_id;
	public uint hp_per;
	public uint respawn_tm;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(mon_id, 32);
		ms.write_uint(hp_per, 32);
		ms.write_uint(respawn_tm, 32);
	}

	public void readbyte(BitsArray buff)
	{
		mon_id = buff.read_uint(32);
		hp_per = buff.read_uint(32);
		respawn_tm = buff.read_uint(32);
	}
}
