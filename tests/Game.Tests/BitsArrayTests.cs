using Xunit;

[FreshGame]
public class BitsArrayTests
{
	// What goes on the wire: the written bytes, without the buffer's spare room.
	static byte[] Sent(BitsArray w)
	{
		byte[] b = new byte[w.get_byte_size()];
		System.Buffer.BlockCopy(w.byte_ary, 0, b, 0, b.Length);
		return b;
	}

	// The layout s2c_sprite_hp_info_res.readbyte reads: res (4-bit int), iid (12 bits),
	// hp and max_hp (32 bits), then optional shield fields behind presence bools.
	[Fact]
	public void HpReplyFieldsRoundTripAndOptionalTailIsReadOnlyWhileBitsRemain()
	{
		BitsArray w = new BitsArray();
		w.write_int(-3, 4);
		w.write_uint(4095, 12);
		w.write_uint(123456789, 32);
		w.write_uint(uint.MaxValue, 32);
		w.write_bool(true);
		w.write_uint(77, 32);
		w.write_bool(false);
		w.write_str("ok");

		BitsArray r = new BitsArray();
		r.set_byte_ary(Sent(w));
		Assert.Equal(-3, r.read_int(4));
		Assert.Equal(4095u, r.read_uint(12));
		Assert.Equal(123456789u, r.read_uint(32));
		Assert.Equal(uint.MaxValue, r.read_uint(32));
		Assert.True(r.read_bool());
		Assert.Equal(77u, r.read_uint(32));
		Assert.False(r.read_bool());
		Assert.Equal("ok", r.read_str());

		BitsArray shortW = new BitsArray();
		shortW.write_int(1, 4);
		shortW.write_uint(5, 12);
		BitsArray shortR = new BitsArray();
		shortR.set_byte_ary(Sent(shortW));
		Assert.Equal(1, shortR.read_int(4));
		Assert.Equal(5u, shortR.read_uint(12));
		Assert.Equal(0u, shortR.read_bits_available());
	}
}
