/// <summary>The effects of one skill (by id): its particles and sounds.</summary>
[System.Serializable]
public class Skill
{
    public int id;
    public Data[] data = new Data[0];

    [System.Serializable]
    public class Data
    {
        public string particleName;
        public string audioName;
    }
}
