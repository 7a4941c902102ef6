/*
 * Declares an empty pad; all of its behaviour comes from PadBase.
 */
using LuaInterface;

public class Pad_FestivalActive : PadBase {
    
}
