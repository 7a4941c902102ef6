using System.Reflection;
using NetSocket;
using UnityEngine;
using Xunit;
using Xunit.Sdk;

// The game's state is static: the tests run one at a time, the start's first.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("StartFirstOrderer", "Game.Tests")]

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
		GameDataManager.Dispos();
		PlayerManager.characterInfo = new RoleInfo();
		PlayerManager.Instance = null;
		typeof(SystemManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(UIToolTipManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(GuiBagItemTools).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}
}

/// <summary>
/// The start's tests run the whole program from its first scene, which reads state that only a
/// new process has (the server's and the network's statics): their collection runs first.
/// </summary>
public class StartFirstOrderer : Xunit.ITestCollectionOrderer
{
	public System.Collections.Generic.IEnumerable<Xunit.Abstractions.ITestCollection> OrderTestCollections(System.Collections.Generic.IEnumerable<Xunit.Abstractions.ITestCollection> testCollections)
	{
		System.Collections.Generic.List<Xunit.Abstractions.ITestCollection> list = new System.Collections.Generic.List<Xunit.Abstractions.ITestCollection>(testCollections);
		list.Sort((a, b) => (a.DisplayName == "start" ? 0 : 1).CompareTo(b.DisplayName == "start" ? 0 : 1) != 0
			? (a.DisplayName == "start" ? 0 : 1).CompareTo(b.DisplayName == "start" ? 0 : 1)
			: string.CompareOrdinal(a.DisplayName, b.DisplayName));
		return list;
	}
}
