using Cross;

/// <summary>
/// The server's NPC config (config/npcs.cxml): &lt;npc id=".."&gt; entries (with the levels
/// they let enter as &lt;level id=".."/&gt;) and &lt;dialog id=".." text=".."/&gt; entries.
/// </summary>
public class SvrNpcConfig
{
	private Variant _npcs = new Variant();
	private Variant _dialogs = new Variant();

	public void LoadNPCConfig(byte[] data)
	{
		Variant conf = ConfigBuilder.Cxml(data);
		_npcs = ConfigBuilder.Index(conf["npc"], "id");
		_dialogs = ConfigBuilder.Index(conf["dialog"], "id");
	}

	public Variant get_npc_data(uint npcid)
	{
		return _npcs[(int)npcid];
	}

	/// <summary>A dialog's text ("" if unknown).</summary>
	public string get_dialog(uint did)
	{
		Variant d = _dialogs[(int)did];
		return d == null ? string.Empty : d["text"]._str;
	}

	/// <summary>The NPC through which a level is entered (0 if none).</summary>
	public uint getLevelEntryNpc(uint ltpid)
	{
		foreach (Variant npc in _npcs._arr)
		{
			if (ConfigBuilder.Find(npc["level"], "id", ltpid) != null)
				return npc["id"]._uint;
		}
		return 0;
	}
}
