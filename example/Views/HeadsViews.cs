// The head labels' prefab (HeadsDisplay): the label bodies it clones for every player, NPC, item
// and portal name hold the children its code finds by name.
using System.Runtime.CompilerServices;
using UnityEngine;

static class HeadsViews
{
	[ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<HeadsDisplay>(h =>
		{
			h.mRootObj.AddComponent<UIPanel>();
			Widgets<UILabel>(h.cloneBody, "name", "school", "wuxun", "speakwords");
			Widgets<UISprite>(h.cloneBody, "force", "vip", "viplevel", "title1", "title2", "title3", "title4", "title5", "SpeakBack");
			Widgets<UILabel>(h.cloneBodyName, "name");
			Widgets<UILabel>(h.cloneBodyDelyvery, "name");
			Widgets<UILabel>(h.cloneEffName, "name");
			// The bodies are templates: each clone is shown or hidden by its own label's code.
			foreach (GameObject body in new GameObject[] { h.cloneBody, h.cloneBodyName, h.cloneBodyDelyvery, h.cloneEffName })
				body.SetActive(false);
			// The monster speech bubble is not in the prefab: its first line clones it from cloneEffName.
			Object.Destroy(h.monsterSpeak.gameObject);
			h.monsterSpeak = null;
		});
	}

	// A child of parent named after each name, holding a widget of type T.
	internal static void Widgets<T>(GameObject parent, params string[] names) where T : Component
	{
		foreach (string name in names)
		{
			Transform t = parent.transform.Find(name);
			GameObject go = t != null ? t.gameObject : new GameObject(name);
			go.transform.parent = parent.transform;
			if (go.GetComponent<T>() == null)
				go.AddComponent<T>();
		}
	}
}
