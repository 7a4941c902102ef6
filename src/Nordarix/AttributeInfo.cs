using System.Collections.Generic;

namespace Nordarix
{
	/// <summary>
	/// What a unit is: the record it was made from (the player's RoleInfo, a remote player's
	/// RemotePlayerInfo, a monster's or NPC's template) and its fighting attributes (mBaseAttrib).
	/// </summary>
	public class AttributeInfo
	{
		/// <summary>Attributes the unit fights and moves with, and the states on it.</summary>
		public class BaseAttrib
		{
			/// <summary>Run speed in units a second, and the extra a dash adds until it ends.</summary>
			public float speed = 6f;
			public float add_speed;
			/// <summary>Level, rebirth level and class level, which map entries are checked against.</summary>
			public int level;
			public int resetlvl;
			public int carrlvl;
			public List<msg_state_par> _selfStates = new List<msg_state_par>();

			/// <summary>Redraws the effects of the states on the unit (drawing only).</summary>
			public void UpdateStateEffect()
			{
			}
		}

		public BaseController inst;
		public BaseAttrib mBaseAttrib = new BaseAttrib();
		public RoleInfo characterInfo;
		public RemotePlayerInfo RemotePlayerInfo;
		public Monster monsterTemplate;
		public NetSocket.Request.monstersC monsterInfo;
		public NpcData npcTemplate;

		public AttributeInfo(BaseController inst)
		{
			this.inst = inst;
		}

		/// <summary>The player's own unit takes its record, its levels (map entries check them), its speed and states from info.</summary>
		public void SetPlayerAttribValue(RoleInfo info)
		{
			characterInfo = info;
			mBaseAttrib.level = (int)info.level;
			mBaseAttrib.resetlvl = (int)info.resetlvl;
			mBaseAttrib.carrlvl = info.carrlvl;
			if (info.speed > 0)
			{
				mBaseAttrib.speed = info.speed;
			}
			mBaseAttrib._selfStates = info._selfStates;
		}
	}
}
