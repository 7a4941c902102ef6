/// <summary>Kind of a floating head text, which picks its font and curve (HeadTextEffectManager).</summary>
public enum HeadWordsUsage
{
	Experience,
	Life,
	PlayerDropBlood,
	MosnterDropBlooad,
	BitMapWords,
	ShellReduceDamage
}
