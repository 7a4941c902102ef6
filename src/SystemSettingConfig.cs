/// <summary>One row of the settings per quality level table.</summary>
public class SystemSettingConfig
{
}
