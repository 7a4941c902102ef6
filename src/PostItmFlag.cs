/// <summary>The state bits of a mail (its flag): POST_READ once it has been opened.</summary>
public enum PostItmFlag
{
	POST_READ = 1
}
