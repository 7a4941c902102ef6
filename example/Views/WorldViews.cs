// The world's prefab values. The model prefabs of the character bundles (bodies, body cloths and
// parts of players, NPCs and monsters): an imported model holds its Animator, its skinned mesh and
// its bones, of which the game finds the head label's anchor ("name", over the head) by name; the
// art stays blank. The world map's line chooser starts hidden. The effect overlay's camp-choice burst is a sprite; its level-up banner and its other
// effects' holders start hidden.
using System.Runtime.CompilerServices;
using UnityEngine;

static class WorldViews
{
	[ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.RegisterAsset(AssetBundles.AssetBundleManagerNew.DirCharacter, m =>
		{
			m.AddComponent<Animator>();
			m.AddComponent<SkinnedMeshRenderer>();
			Transform name = new GameObject("name").transform;
			name.parent = m.transform;
			name.localPosition = new Vector3(0f, 2f, 0f);
		});
		PrefabRegistry.Register<EffectManager>(e =>
		{
			e.BombObj.AddComponent<UISprite>();
			// The level-up banner and its stars show only while a level-up plays.
			e.LevelUp.gameObject.SetActive(false);
			e.LevelUpStar1.gameObject.SetActive(false);
			e.LevelUpStar2.gameObject.SetActive(false);
			// The other effects' parts, each in its holder, show only while theirs plays.
			Program.Under(e.parent, e.animationSprite, e.animationSuccss, e.animationSpriteTf.transform, e.star1, e.star2);
			Program.Under(e.BombObj, e.BombStar.transform);
			// The camp's burst is the camp effect's, closed with it (CloseCampEff).
			Program.Under(e.CampParent, e.CampSprite, e.StarEffect, e.BombObj.transform);
			Program.Under(e.AnimParent, e.Anim);
			// Each tween plays on its sprite: the failure's and the success's, the level-up banner's two.
			Program.Under(e.animationSprite.gameObject, e.tsSprite);
			Program.Under(e.animationSuccss.gameObject, e.sucSprite);
			Program.Under(e.LevelUp.gameObject, e.tsLevelUp, e.tpLevelUp);
			foreach (GameObject holder in new[] { e.parent, e.CampParent, e.BombObj, e.AnimParent })
				holder.SetActive(false);
		});
		// The world map's line chooser, with its rows, shows once the line label is tapped; the chosen
		// region row is one of the map's rows (none until the map has shown one), not a blank of its own.
		PrefabRegistry.Register<mapPanel>(m =>
		{
			Program.Under(m.nChoseLine.gameObject, m.ChoselineParent.transform);
			m.nChoseLine.gameObject.SetActive(false);
			Object.Destroy(m.m_currentMapLine.gameObject);
			m.m_currentMapLine = null;
		});
	}
}
