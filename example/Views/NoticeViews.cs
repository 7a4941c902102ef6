// The inspector values of the item notices' prefabs (the host's part, as the scenes are): the corner
// notice's count buttons for a batch use and its power value (in its evaluation); the trial pages (each with its widgets) and the first
// skill-use tip start hidden (the code shows each), the ride page's grey button too (OpenRidePanel shows it); the ride page's buy buttons.
using UnityEngine;

static class NoticeViews
{
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<UIExperienceTip>(p =>
		{
			foreach (GameObject page in new GameObject[] { p.ExperiencetigerPage, p.BuffOverPage, p.BuyTigerPage, p.ExperienceCloakPage, p.ExperiencePandaPage })
				page.SetActive(false);
			p.BtnGetGrey.SetActive(false);
			// Each page's widgets under it: the ride's buy page (prices, buttons, models), the ride
			// trial's model, the buff-over page's item, the cloak's and the panda's.
			Program.Under(p.BuyTigerPage, p.RidePrice1, p.RidePrice2, p.RidePrice3, p.Ride1SpName, p.Ride2SpName, p.BuyRideModel, p.BuyRideMode2, p.Ride1score, p.Ride2score,
				p.Buybtn1.transform, p.Buybtn2.transform, p.BtnEXperience.transform, p.BtnBuy.transform, p.BtnGetGrey.transform, p.BtnBuyInEX.transform);
			Program.Under(p.ExperiencetigerPage, p.RideModel);
			Program.Under(p.BuffOverPage, p._guiBagItem);
			Program.Under(p.ExperienceCloakPage, p.CloakModel, p.CloakSprite, p.CloakDesc);
			Program.Under(p.ExperiencePandaPage, p.PandaModel);
			// The ride page's buy buttons (each named after its ride when the page is built).
			Program.Button(p.Buybtn1, new EventDelegate(() => p.buyitem(p.Buybtn1)));
			Program.Button(p.Buybtn2, new EventDelegate(() => p.buyitem(p.Buybtn2)));
		});
		PrefabRegistry.Register<UIToolTipManager>(t =>
		{
			// The skill-use tips' first pooled tip starts hidden.
			t.ToolSkillUseTip.skillusetipGameobjectPrefab.SetActive(false);
			UIToolRightBottonTip tip = t.ToolRightBottonTip;
			// A better equipment's power value stands in its evaluation (shown for that notice only).
			Program.Under(tip.Evaluate, tip.PowerValue);
			Program.Button(Program.Child(tip.chouseNum, "btn_plus"), new EventDelegate(tip, "OnClickPlus"));
			Program.Button(Program.Child(tip.chouseNum, "btn_minus"), new EventDelegate(tip, "OnClickMinus"));
		});
	}
}
