/*
 * Looks the unit up by its iid among PlayerManager's Recipients each Update, returning true once
 * it is gone or invalid and false while it still stands.
 */
using Cross;

/// <summary>Attacks the unit {iid} with the player's next skill until it dies or leaves.</summary>
public class AIActKillTarget : AIAct
{
	private float _nextCast;

	public AIActKillTarget(Variant par) : base(par)
	{
	}

	public override void Start(AImgr mgr)
	{
		// Zero makes the first Update cast at once, then once every CastInterval seconds.
		_nextCast = 0f;
	}

	public override bool Update(AImgr mgr)
	{
		BaseController target = null;
		uint iid = (uint)_par["iid"];
		if (PlayerManager.Instance == null || !PlayerManager.Instance.Recipients.TryGetValue(iid, out target) ||
			target == null || !target.IsValid())
		{
			return true;
		}
		if (UnityEngine.Time.time >= _nextCast)
		{
			_nextCast = UnityEngine.Time.time + AImgr.CastInterval;
			SkillMgr sm = mgr.inst.components.skillmgr;
			sm.target = target;
			sm.UseSkill(sm.getNextSkillId(), true);
		}
		return false;
	}
}
