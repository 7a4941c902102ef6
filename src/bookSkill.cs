/*
 * Displays one skill book slot: its icon, its name, its level against the book's maximum level, a
 * grey state, and an effect shown only for learned books. The icon texture loads only once, on the
 * first call that finds an icon name. _setBookSelectState toggles a separate selection marker.
 */
using Cross;
using UnityEngine;

public class bookSkill : MonoBehaviour
{
	public GameObject booksSklvl;
	public UILabel bookSklvl;
	public GameObject Effect;
	public UISprite SkillSpite;
	public UISprite Skillframe;
	public UILabel SkillName;

	private bool _firstset = true;

	public void Setbook(skillbooks Book)
	{
		if (this._firstset)
		{
			string skillIconName = LoadConfigManager.svrSkillConfig.GetbookSkillIconName((int)Book.bkid);
			if (!string.IsNullOrEmpty(skillIconName) && GUIManager.Instance != null)
			{
				GUIManager.Instance._LoadTexture(skillIconName, this.SkillSpite);
				this._firstset = false;
			}
		}
		this._setbookName(SystemManager.database.GetLanguagePark("bookName", Book.bkid.ToString()));
		if (!Book.islearn)
		{
			this._setgrey(true);
		}
		else
		{
			this._setgrey(false);
		}
		this._setbookSpriteName();
		Variant var = LoadConfigManager.svrSkillConfig.get_book_conf((int)Book.bkid);
		// The limit is the number of entries in the config's bk_lvl list minus one; for example,
		// 11 entries with level 3 show "3/10".
		this._setbookSklvl(Book.bk_lvl, var["bk_lvl"].Count - 1);
	}

	private void _setbookSklvl(uint lvl, int limit)
	{
		if (this.booksSklvl != null && this.bookSklvl != null)
		{
			// Level 0 hides the level badge instead of showing "0/limit".
			if (lvl == 0u)
			{
				this.booksSklvl.SetActive(false);
			}
			else
			{
				this.bookSklvl.text = lvl.ToString() + "/" + limit.ToString();
				this.booksSklvl.SetActive(true);
			}
		}
	}

	private void _setbookName(string name)
	{
		if (this.SkillName != null)
		{
			this.SkillName.text = name;
		}
	}

	private void _setbookSpriteName()
	{
	}

	/// <summary>
	/// Greying also hides Effect, so unlearned books show no effect.
	/// </summary>
	private void _setgrey(bool flag)
	{
		if (flag)
		{
			this.SkillSpite.SetGray(true);
			this.Skillframe.SetGray(true);
			this.Effect.SetActive(false);
		}
		else
		{
			this.SkillSpite.SetGray(false);
			this.Skillframe.SetGray(false);
			this.Effect.SetActive(true);
		}
	}

    public GameObject SkillSelectObj;

    public void _setBookSelectState(bool state)
    {
        this.SkillSelectObj.SetActive(state);
    }
}
