using System.IO;
using System.Runtime.CompilerServices;
using NetSocket.Request;
using ServerStandIn;
using UnityEngine;
using Xunit;

[FreshGame]
public class BookTests
{
	// The books tab from the server stand-in's state: a slot a book with its level, the selected
	// book's tip with what the next level needs (the page not held: red). Upgrading without the page
	// is refused with the server's message; the tip's plus buys the page (bound gems), and the
	// upgrade then takes the skill exp, gold and page and shows the new level.
	[Fact]
	public void ABookUpgradeTakesItsCostsAndIsRefusedWithoutTheItem()
	{
		RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		using (Online o = new Online("booker", 1))
		{
			LoadConfigManager.svrSkillConfig.LoadSkillConfig(Conf(o, "skils"));
			LoadConfigManager.svrItemConfig.LoadItemConfig(Conf(o, "items"));
			LoadConfigManager.svrMarketConfig.LoadMarketConfig(Conf(o, "market"));
			NetworkManager.ClientHandle.Send(new c2s_get_skill_info());
			Online.Pump(() => GameDataManager.skillData.books.Count == 2);
			SkillPanel panel = GUIManager.SkillPanel;
			panel.ShowPad(true, 1);
			PlayerLoop.OnClick(panel.LeftTog3.gameObject);
			bookSkill slash = panel.page3.transform.Find("book1").GetComponent<bookSkill>();
			PlayerSkillsIntro tip = panel.bookIntro;
			Assert.Equal("1/5", slash.bookSklvl.text);
			Assert.Equal("50/10", tip.needSkexp.text);
			Assert.Equal("1000/100", tip.needgold.text);
			Assert.StartsWith("[ff0000]", tip.needitem.text);

			GameObject up = panel.page3.transform.Find("btn_upbook").gameObject;
			PlayerLoop.OnClick(up);
			Online.Pump(() => UIToolTipManager.Instance.ToolPopTip.gameObject.activeSelf);
			Assert.Equal(SystemManager.database.GetLanguagePark("ServerErrorCode", GameSide.ERR_NO_ITEM.ToString()), UIToolTipManager.Instance.ToolPopTip.labMsg.text);

			PlayerLoop.OnClick(tip.jiahao);
			PlayerLoop.OnClick(UIToolTipManager.Instance.ToolTipShop.transform.Find("btn_buy").gameObject);
			Online.Pump(() => !tip.needitem.text.StartsWith("["));
			PlayerLoop.OnClick(up);
			Online.Pump(() => slash.bookSklvl.text == "2/5");
			Assert.Equal(40, PlayerManager.characterInfo.skexp);
			Assert.Equal(900, PlayerManager.characterInfo.gold);
			Assert.Equal("40/20", tip.needSkexp.text);
			Assert.StartsWith("[ff0000]", tip.needitem.text);
		}
	}

	// A mage has the books of its own skills only (fireball's and frost nova's), named on their slots.
	[Fact]
	public void AMageHasItsOwnClassBooks()
	{
		RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		using (Online o = new Online("magebooks", 1, 2))
		{
			LoadConfigManager.svrSkillConfig.LoadSkillConfig(Conf(o, "skils"));
			NetworkManager.ClientHandle.Send(new c2s_get_skill_info());
			Assert.True(Online.Pump(() => GameDataManager.skillData.books.Count > 0));
			Assert.Equal(new uint[] { 3, 4 }, GameDataManager.skillData.books.ConvertAll(b => b.bkid));
			SkillPanel panel = GUIManager.SkillPanel;
			panel.ShowPad(true, 1);
			PlayerLoop.OnClick(panel.LeftTog3.gameObject);
			Assert.Equal("화염구의 서", panel.page3.transform.Find("book3").GetComponent<bookSkill>().SkillName.text);
		}
	}

	static byte[] Conf(Online o, string name)
	{
		return ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(o.srv.DataDir, name + ".xml")));
	}
}
