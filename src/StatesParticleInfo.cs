/// <summary>A particle effect of a state and the bind point it is shown on.</summary>
public class StatesParticleInfo
{
    public string effectName;
    public string effectParentName;
}
