using System.Collections.Generic;

/// <summary>One row of the state table: a state (State_id) of a class of states (StateClassId) and its effect.</summary>
public class StateConfig
{
    [ColumnMapping("StateClassId")]
    public int StateClassId;
    [ColumnMapping("State_id")]
    public int State_id;
    [ColumnMapping("effectName1")]
    public string effectName1;
    [ColumnMapping("effectParent1")]
    public string effectParent1;
    [ColumnMapping("effectVoice1")]
    public string effectVoice1;

    /// <summary>The state's particle effects with their bind points (one, or none when the row names no effect).</summary>
    public List<StatesParticleInfo> ParticleInfos
    {
        get
        {
            List<StatesParticleInfo> infos = new List<StatesParticleInfo>();
            if (!string.IsNullOrEmpty(effectName1))
            {
                StatesParticleInfo info = new StatesParticleInfo();
                info.effectName = effectName1;
                info.effectParentName = effectParent1;
                infos.Add(info);
            }
            return infos;
        }
    }
}
