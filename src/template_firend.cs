/*
 * Binds one buddy row. UpdateData stores the buddy and its list type, fills the labels and head
 * sprite, and switches between the online and offline button and mask by online status. A click on
 * a type-4 row adds the buddy directly to list 1; other types open FriendPanel's option panel.
 */
using UnityEngine;

public class template_firend : MonoBehaviour 
{
	
	public UISprite head;

	public UILabel name;
	
	public UILabel level;
	
	public UILabel carr;
	
	public UILabel score;
	
	public UILabel btn_tex;

	public UILabel btn_tex_off;

	public UISprite mask;

	public UIButton btn_onLien;

	public UIButton btn_offLien;

	private msg_buddy buddy;

	private uint _type;

	public void OnClickOpt()
	{
		if (_type == 4) {
                GameDataManager.buddyData.add_buddy (buddy.fcid, 1);
		}else {
			GUIManager.FriendPanel.SetChoseCid(buddy, _type);
		}
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1", "jm_ty_1", false, true);
	}

	public void UpdateData(msg_buddy data, int type)
	{
		_type = (uint)type;
		name.text = data.name;
		level.text = data.lvl.ToString();
		carr.text = UIUtility.DecodeCarrNew(APP.createGroup("carr",data.carr,"camp",data.camp,"carrlvl",data.carrlvl));
		score.text = data.combpt.ToString();
		buddy = data; 

		// Builds the sprite name from class, sex and camp: carr 2, sex 1, camp 3 gives
		// "head_2_1_3".
		head.spriteName = "head_" + data.carr + "_" + data.sex + "_" + data.camp;
		if(data.online == 0)
		{
			btn_onLien.gameObject.SetActive(false);
			btn_offLien.gameObject.SetActive(true);

			NGUITools.SetActive(mask.gameObject, true);
		}
		else
		{
			btn_onLien.gameObject.SetActive(true);
			btn_offLien.gameObject.SetActive(false);

			NGUITools.SetActive(mask.gameObject, false);
		}

		// Type 4 rows read "추가" (add) on both buttons, matching OnClickOpt's direct add; other
		// rows read "조작".
		if (type == 4) {
			btn_tex_off.text = "추가";
			btn_tex.text = "추가";
		}else {
			btn_tex.text = "조작";
			btn_tex_off.text = "조작";
		}
	}
}
