/// <summary>State particles shown while running fast (EffectManager.ShowOrHideStatePaticle ids).</summary>
public enum eAnimMidAndEffect
{
	JiPao_Left = 1,
	JiPao_Right = 2,
	JiPao_Jump = 3
}
