// The model prefabs of the character bundles (bodies, body cloths and parts of players, NPCs and
// monsters): an imported model holds its Animator and its skinned mesh; the art stays blank.
using System.Runtime.CompilerServices;
using UnityEngine;

static class ModelViews
{
	[ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.RegisterAsset(AssetBundles.AssetBundleManagerNew.DirCharacter, m =>
		{
			m.AddComponent<Animator>();
			m.AddComponent<SkinnedMeshRenderer>();
		});
	}
}
