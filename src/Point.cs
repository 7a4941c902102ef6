/// <summary>A grid cell or map position in whole units; positions given as floats are cut to whole
/// units.</summary>
public class Point
{
	public int x;
	public int y;

	public Point(float x, float y)
	{
		this.x = (int)x;
		this.y = (int)y;
	}
}
