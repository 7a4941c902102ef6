// Stands in for NGUI's BetterList<T>: a growable list read through `size` and the indexer.
public class BetterList<T>
{
	public T[] buffer = new T[8];
	public int size = 0;

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	public void Add(T item)
	{
		if (size == buffer.Length) System.Array.Resize(ref buffer, size * 2);
		buffer[size++] = item;
	}
}
