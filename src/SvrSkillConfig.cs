/*
 * Parses the skill config bytes once and keeps skills and books indexed by id for direct lookups;
 * bless and state entries are searched in the parsed config on each query. LoadSkillConfig must
 * run before any getter, since until then all three fields hold freshly constructed Variants.
 */
using Cross;

/// <summary>
/// The server's skill config (config/skils.cxml): &lt;skill id=".." icon=".." mp=".." tag_tp=".."&gt;,
/// skill books &lt;book id=".." icon=".."&gt;, blessings &lt;bless id=".."&gt; and states &lt;state id=".." desc=".."&gt;.
/// </summary>
public class SvrSkillConfig
{
	private Variant _skills = new Variant();
	private Variant _books = new Variant();
	private Variant _conf = new Variant();

	public void LoadSkillConfig(byte[] data)
	{
		_conf = ConfigBuilder.Cxml(data);
		_skills = ConfigBuilder.Index(_conf["skill"], "id");
		_books = ConfigBuilder.Index(_conf["book"], "id");
	}

	public Variant get_skill_conf(int id)
	{
		return _skills[id];
	}

	public Variant get_book_conf(int id)
	{
		return _books[id];
	}

	public string GetSkillIconName(int id)
	{
		Variant s = _skills[id];
		// A missing id gives string.Empty instead of reading icon from null; the mp and tag_tp
		// getters fall back to 0 the same way.
		return s == null ? string.Empty : s["icon"]._str;
	}

	public string GetbookSkillIconName(int id)
	{
		Variant b = _books[id];
		return b == null ? string.Empty : b["icon"]._str;
	}

	public Variant get_bless_data(int id)
	{
		return ConfigBuilder.Find(_conf["bless"], "id", id);
	}

	public Variant get_state_desc(int id)
	{
		return ConfigBuilder.Find(_conf["state"], "id", id);
	}

	public int get_skill_mp_cost_by_skillid(int id)
	{
		Variant s = _skills[id];
		return s == null ? 0 : s["mp"]._int;
	}

	public int get_skill_tag_tp_by_skillid(int id)
	{
		Variant s = _skills[id];
		return s == null ? 0 : s["tag_tp"]._int;
	}
}
