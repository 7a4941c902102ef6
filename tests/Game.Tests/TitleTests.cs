using System.Collections.Generic;
using System.Runtime.CompilerServices;
using NetSocket.Request;
using ServerStandIn;
using UnityEngine;
using Xunit;

[FreshGame]
[Collection("play")]
public class TitleTests
{
	// The map entry is the start's (not built here): the player manager, and the iid the server
	// gives its first player.
	static void Enter()
	{
		new GameObject("PlayerManager").AddComponent<PlayerManager>();
		PlayerManager.characterInfo.iid = 1;
	}

	// The bag's title page lists the language table's titles, the owned one (Novice, granted at
	// level 1) in colour, each with its atlas (a downloaded bundle); chosen, it is worn through the server and then shows its take-off button;
	// a locked title has no wear button. A player in view who puts a title on shows it on its head.
	[Fact]
	public void TheTitlePageWearsAnOwnedTitle()
	{
		RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		using (Online on = new Online("titler", 5))
		{
			Enter();
			new GameObject("MapManager").AddComponent<MapManager>();
			new GameObject("LuaPanelManager").AddComponent<LuaPanelManager>();
			BagPanel bag = GUIManager.BagPanel;
			bag.ShowPad(true);
			PlayScene.Click(bag, "btn_title");
			Assert.True(Online.Pump(() => bag.titles[0].isJiHuo));
			Assert.False(bag.titles[2].isJiHuo);
			UISprite novice = bag.titleGrid.transform.Find("0").GetComponent<TitleItem>().uiSprite;
			Assert.True(Online.Pump(() => novice.atlas != null && novice.spriteName == "00"));
			PlayScene.Click(bag, "titlePage/titleGrid/0");
			Assert.Equal("Novice", bag.titleTips.text);
			PlayScene.Click(bag, "titlePage/wearBtn");
			Assert.True(Online.Pump(() => bag.GetCurrentAchiveId() == 101));
			Assert.True(bag.takeOffBtn.activeSelf);
			Assert.Contains(101u, PlayerManager.characterInfo.achs);
			PlayScene.Click(bag, "titlePage/titleGrid/2");
			Assert.False(bag.wearBtn.activeSelf);
			Assert.False(bag.takeOffBtn.activeSelf);

			List<Iclient_requst> got = new List<Iclient_requst>();
			uint bob = on.Peer("bob", 12, got);
			RemotePlayerManager m = RemotePlayerManager.Instance;
			Assert.True(Online.Pump(() => m.get_iid_by_cid(bob) != 0 && m.RemotePlayerControllers[m.get_iid_by_cid(bob)].IsValid()));
			on.PeerSend(0, new c2s_get_archives_res());
			on.PeerSend(0, new c2s_set_cur_archive { archiveid = 101, is_active = true });
			RemotePlayerController rc = m.RemotePlayerControllers[m.get_iid_by_cid(bob)];
			Assert.True(Online.Pump(() => GUIManager.headsDisplay.mHeadInfos[rc.mHeadInfoIndex].ownedtitles.Contains("Novice")));
		}
	}

	// The pet breeder: the new character's 100 points buy level 1 (grade 1 and the first pet's
	// attributes, whose reward waits, and the Tamer title, put on at once); the screen refuses to
	// upgrade before the claim; claimed (the grade's orb item comes into the bag), the next upgrade
	// is refused by the server for want of points. Five pet treats bought at once with bound gems are
	// offered in the corner and all used; their points buy level 2 (grade 1's second step), shown
	// again when the screen opens anew with grade 2 ahead: level 3's 100 points of the 400 left.
	[Fact]
	public void ThePetBreederUpgradesWithItsPointsAndTreats()
	{
		RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		using (Online on = new Online("tamer", 5))
		{
			Enter();
			XunshouScript pet = GUIManager.padXunshou;
			pet.ShowPad(true);
			Assert.Equal("[00ff00]100/100", pet.needpet_breeder_pt.text);
			PlayScene.Click(pet, "btn_up");
			Assert.True(Online.Pump(() => GUIManager.BagPanel.GetCurrentAchiveId() == 102));
			Assert.Equal("1급", pet.Gradetxt.text);
			Assert.Equal("10", pet.attrlist.GetChild(0).GetChild(1).GetComponent<UILabel>().text);
			Assert.True(pet.ReceiveBtn.activeSelf);
			PlayScene.Click(pet, "btn_up");
			Assert.Equal("먼저 신수보석을 수령하세요", UIToolTipManager.Instance.ToolPopTip.labMsg.text);
			PlayScene.Click(pet, "ReceiveBtn");
			Assert.True(Online.Pump(() => pet.ReceiveAWD.activeSelf && PlayerManager.bagPacks.GetItemCount(10001) == 1));
			PlayScene.Click(pet, "btn_up");
			Assert.True(Online.Pump(() => UIToolTipManager.Instance.ToolPopTip.labMsg.text != "먼저 신수보석을 수령하세요"));
			Assert.Equal(SystemManager.database.GetLanguagePark("ServerErrorCode", GameSide.ERR_PET.ToString()), UIToolTipManager.Instance.ToolPopTip.labMsg.text);
			Assert.Equal(1u, PlayerManager.characterInfo.pet_breeder_lvl);

			ShopTests.Configs(on);
			UIToolTipManager.Instance.ShowShopSecondPad(true, new TempShop { buyType = "shop", tpid = 10030, mktp = 7, gift_cid = -1 });
			for (int i = 0; i < 4; i++)
				PlayScene.Click(UIToolTipManager.Instance.ToolTipShop, "btn_add");
			PlayScene.Click(UIToolTipManager.Instance.ToolTipShop, "btn_buy");
			UIToolRightBottonTip tip = UIToolTipManager.Instance.ToolRightBottonTip;
			Assert.True(Online.Pump(() => tip.gameObject.activeSelf && tip.Name.text.EndsWith("Pet treat")));
			PlayScene.Click(tip.BtnName.gameObject);
			Assert.True(Online.Pump(() => PlayerManager.characterInfo.pet_breeder_pt == 500));
			Assert.Equal(0, PlayerManager.bagPacks.GetItemCount(10030));
			pet.ShowPad(true);
			PlayScene.Click(pet, "btn_up");
			Assert.True(Online.Pump(() => PlayerManager.characterInfo.pet_breeder_lvl == 2));
			pet.ShowPad(false);
			pet.ShowPad(true);
			Assert.Equal("[fff004]2단계", pet.leveltxt.text);
			Assert.Equal("20", pet.attrlist.GetChild(0).GetChild(1).GetComponent<UILabel>().text);
			Assert.Equal("[fff004]2급 신수", pet.NextPetName.text);
			Assert.Equal("[00ff00]400/100", pet.needpet_breeder_pt.text);
			// Opened three times, the screen turns its model once a drag.
			Assert.Single(UIEventListener.Get(pet.Modelpos.gameObject).onDrag.GetInvocationList());
		}
	}

	// The pet screen opens without its star effect (it shows only when a step lights a star) and on
	// the current grade's model alone: the right arrow shows the next grade's instead, the left one it back.
	[Fact]
	public void ThePetScreensStarEffectWaitsForAStep()
	{
		RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		using (Online on = new Online("starry", 5))
		{
			XunshouScript pet = GUIManager.padXunshou;
			pet.ShowPad(true);
			Assert.False(pet.StarEffectTrs.gameObject.activeInHierarchy || pet.StarEffect.gameObject.activeInHierarchy);
			Assert.True(pet.Modelpos.gameObject.activeInHierarchy && !pet.Modelpos2.gameObject.activeInHierarchy);
			UICamera.Tap(pet.transform.Find("btn_modelright").gameObject);
			Assert.True(pet.Modelpos2.gameObject.activeInHierarchy && !pet.Modelpos.gameObject.activeInHierarchy);
			UICamera.Tap(pet.transform.Find("btn_modelleft").gameObject);
			Assert.True(pet.Modelpos.gameObject.activeInHierarchy && !pet.Modelpos2.gameObject.activeInHierarchy);
		}
	}
}
