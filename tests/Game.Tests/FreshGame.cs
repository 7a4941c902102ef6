using System.Reflection;
using NetSocket;
using UnityEngine;
using Xunit;
using Xunit.Sdk;

// The game's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game keeps its state in statics and in the objects of the player loop: a test marked
/// [FreshGame] starts as a new game does, with the objects of the tests before it gone, no
/// message joins and the player, screens and data services as at the start.
/// </summary>
public class FreshGameAttribute : BeforeAfterTestAttribute
{
	public override void Before(MethodInfo methodUnderTest)
	{
		foreach (GameObject go in PlayerLoop.AllObjects())
		{
			if (go != null && go.transform.parent == null)
				Object.DestroyImmediate(go);
		}
		MessageHandler.handlers.Clear();
		PadBase.activePadBaseList.Clear();
		PadBase.cachePb = null;
		PadBase.callback = null;
		PadBase.needCallBack = false;
		RemotePlayerManager.Instance.Dispose();
		MonsterManager.Instance.MonsterControllers.Clear();
		GameDataManager.Dispos();
		PlayerManager.characterInfo = new RoleInfo();
		PlayerManager.bagPacks = new BagPacks();
		PlayerManager.Instance = null;
		SystemManager.IsChangingMap = false;
		typeof(SystemManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(UIToolTipManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(GuiBagItemTools).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}
}

