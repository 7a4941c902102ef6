/// <summary>
/// One card entry as Lua scripts read and write it through Lua_cards_data: its type, the
/// parameter of its function, and the state of its button.
/// </summary>
public class cards_data
{
    public uint funcpar;
    public uint tp;
    public int btn_state;
}
