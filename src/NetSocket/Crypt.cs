namespace NetSocket
{
	/// <summary>
	/// Optional packet cipher of ClientHandler (its encrypt/decrypt fields): the bytes are xor-ed
	/// with the key, starting at key position seed. Encrypting twice gives the plain bytes back.
	/// </summary>
	public class Crypt
	{
		byte[] key;

		public Crypt(byte[] key)
		{
			this.key = key;
		}

		public byte[] Encrypt(int seed, byte[] data)
		{
			if (key == null || key.Length == 0)
				return data;
			byte[] ret = new byte[data.Length];
			for (int i = 0; i < data.Length; i++)
				ret[i] = (byte)(data[i] ^ key[(seed + i) % key.Length]);
			return ret;
		}
	}
}
