using UnityEngine;

/// <summary>One slot of the skill bar: its button object, the button and the skill id it casts
/// (0 when no skill is set), and the label of its cooldown's seconds left.</summary>
public class SkillBtnContainer : MonoBehaviour
{
	public GameObject skillGo;
	public SkillButton skillbtn;
	public int skillId;
	public bool locked;
	public UILabel cdLabel;
}
