using com.elroria.actionRTS.contexts.main.model;
using System;

namespace com.elroria.actionRTS.main.services
{
	/// <summary>
	/// Loads and unloads asset bundles per scene and reports whether a named bundle is in memory.
	/// </summary>
	public interface IAssetBundlePreloadService
	{
        // bundle name without extention
		bool IsAssetBundleLoaded (string bundleName);

		// automatically loads all asset bundles into memory required for the supplied scene
		// both passed in sceneModel and the onAssetBundleLoadCompleted callback are required
		void LoadAssetBundlesForScene (ISceneModel sceneModel, Action onAssetBundleLoadCompleted);
        
		// can be used for cleaning up areas of the game temporarily, like loading screens or
		// possibly unused game layers.  Unloading all the assetbundles for the supplied scene
		// and sceneModel is required in order to insure that a very unbalanced mono instance
		// count caused by the deactivation of game objects can be resolved, possibly without
		// even truly unloading the asset.
		void UnloadAssetBundlesForScene (ISceneModel sceneModel);

		// last resort move, this is
		void UnloadAllAssetBundles ();
	}
}
