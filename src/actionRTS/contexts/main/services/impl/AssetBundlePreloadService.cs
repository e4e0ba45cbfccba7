/*
 * Loads and unloads Unity asset bundles per scene, keeping its own list of bundle names it counts
 * as loaded. LoadAssetBundlesForScene collects names for the scene about to load (the commons
 * bundles once, every AssetBundleEnum name starting with the scene name, and for Gameplay a map
 * chapter and a setting bundle), requests each one not yet loaded from AssetProvider, and calls
 * the given callback once the pending list is empty, either at once or from OnAssetBundleLoaded.
 * The unload methods release bundles through AssetProvider and drop them from the loaded list.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.assetbundle.enums;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.assetbundle.services;
using com.elroria.actionRTS.assetbundle.services.impl;
using com.elroria.assetbundle.assetprovider;
using com.elroria.assetbundle.fileLoading.vo;
using com.elroria.ggLog;
using UnityEngine;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.main.services.impl
{
	public class AssetBundlePreloadService : IAssetBundlePreloadService
	{
		#region Members

		/// <summary>
		/// Which scene is active and which is loaded next; bundles are chosen from it.
		/// </summary>
		[Inject]
		public ISceneModel SceneModel { get; set; }

		/// <summary>
		/// Callback of the current load; set to null after it is called so it runs at most once,
		/// and a new load overwrites it.
		/// </summary>
		private Action OnAssetBundleLoadCompleted;
		/// <summary>
		/// Names this service counts as loaded; checked before requesting a bundle and used by both
		/// unload methods.
		/// </summary>
		private List<string> _loadedBundles = new List<string>();
		/// <summary>
		/// Names still awaited for the current load; OnAssetBundleLoaded removes entries as answers
		/// arrive.
		/// </summary>
		private List<string> _bundlesToLoad = new List<string>();
		private bool _isCommonsLoaded;

		#endregion

		#region IAssetBundlePreloadService

		public bool IsAssetBundleLoaded(string bundleName)
		{
			return _loadedBundles.Contains(bundleName);
		}

		public void LoadAssetBundlesForScene(Action onLoadCompleted)
		{
			ISceneModel sceneModel = SceneModel;
			OnAssetBundleLoadCompleted = onLoadCompleted;
			_bundlesToLoad.Clear();
			
			// Commons bundles are queued only on the first load after creation or after UnloadAllAssetBundles.
			if (!_isCommonsLoaded)
			{
				_bundlesToLoad.AddRange(GetAllAssetBundleNamesForScene("commons"));
				_isCommonsLoaded = true;
			}
			
			_bundlesToLoad.AddRange(GetAllAssetBundleNamesForScene(sceneModel.SceneToLoad.ToString()));
			
			switch(sceneModel.SceneToLoad)
			{
				case SceneEnum.Gameplay:
				    if (sceneModel.Params != null && sceneModel.Params.ContainsKey("MAP_ID"))
				    {
				        _bundlesToLoad.Add(GetMapAssetBundleName((int)sceneModel.Params["MAP_ID"]));
				    }
				    // The battle's setting (its terrain, pieces and weather) is the one chosen before the load.
				    _bundlesToLoad.Add("setting_" + AssetSettingService.Instance.GetCurrentSetting().ToString().ToLower());
					
					break;
				default:
					break;
			}
			
			LoadAllAssetBundles();
		}

		public void UnloadAssetBundlesForScene()
		{
			ISceneModel sceneModel = SceneModel;
			List<string> bundlesToUnload = new List<string>();

			bundlesToUnload.AddRange(GetAllAssetBundleNamesForScene(sceneModel.ActiveScene.ToString()));

			switch (sceneModel.ActiveScene)
			{
				case SceneEnum.Gameplay:
					if (sceneModel.Params != null && sceneModel.Params.ContainsKey("MAP_ID"))
					{
						// Every loaded bundle whose name starts with maps_ is released, not only
						// the current map's chapter.
						bundlesToUnload.AddRange(GetLoadedAssetBundleNamesFilteredBy("maps_"));
					}

					break;
				default:
					break;
			}

			if (bundlesToUnload.Count > 0)
			{
				for (int i = 0; i < bundlesToUnload.Count; i++)
				{
					AssetProvider.Instance.UnloadAssetBundle(bundlesToUnload[i], true, false);
					_loadedBundles.Remove(bundlesToUnload[i]);
				}
			}
		}

		public void UnloadAllAssetBundles()
		{
			for (int i = 0; i < _loadedBundles.Count; i++)
			{
				AssetProvider.Instance.UnloadAssetBundle(_loadedBundles[i], true, false);
			}

			_loadedBundles.Clear();
			// Makes the next LoadAssetBundlesForScene queue the commons bundles again.
			_isCommonsLoaded = false;
		}

		#endregion

		#region Methods

		/// <summary>
		/// StartsWith is case-sensitive and the scene name is lowercased, so an enum name matches
		/// only if it begins with the scene name in lower case; a null or blank name gives an empty
		/// list.
		/// </summary>
		private List<string> GetAllAssetBundleNamesForScene(string sceneName)
		{
			List<string> bundleNamesForScene = new List<string>();

			if (sceneName != null && sceneName.Trim().Length > 0)
			{
				sceneName = sceneName.Trim().ToLower();

				string[] bundleEnumNames = Enum.GetNames(typeof(AssetBundleEnum));

				for (int i = 0; i < bundleEnumNames.Length; i++)
				{
					if (bundleEnumNames[i].StartsWith(sceneName))
					{
						bundleNamesForScene.Add(bundleEnumNames[i]);
					}
				}
			}

			return bundleNamesForScene;
		}

		private List<string> GetLoadedAssetBundleNamesFilteredBy(string bundleNameFilter)
		{
			List<string> foundBundles = new List<string>();
			
			for (int i = 0; i < _loadedBundles.Count; i++)
			{
				if (_loadedBundles[i].StartsWith(bundleNameFilter))
				{
					foundBundles.Add(_loadedBundles[i]);
				}
			}
			
			return foundBundles;
		}
		
		/// <summary>
		/// Chapter is mapId / 1000, padded to two digits: mapId 3012 gives maps_chapter_03, mapId
		/// 12005 gives maps_chapter_12.
		/// </summary>
		private string GetMapAssetBundleName(int mapId)
		{
			int chapterId = mapId / 1000;
			
			return "maps_chapter_" + chapterId.ToString().PadLeft(2,'0');
		}

		/// <summary>
		/// --i after RemoveAt keeps the loop on the element that shifted into index i. If nothing
		/// is left pending, the callback fires here; otherwise OnAssetBundleLoaded fires it.
		/// </summary>
		private void LoadAllAssetBundles()
		{
		    if (_bundlesToLoad.Count > 0)
		    {
		        for (int i = 0; i < _bundlesToLoad.Count; ++i)
		        {
		            // A bundle that needs no request is already loaded and is taken off the list
		            if (!LoadAssetBundle(_bundlesToLoad[i]))
		            {
		                if (!_loadedBundles.Contains(_bundlesToLoad[i]))
		                {
		                    _loadedBundles.Add(_bundlesToLoad[i]);
		                }
		                
		                _bundlesToLoad.RemoveAt(i);
		                --i;
		            }
		        }

		        if (_bundlesToLoad.Count <= 0)
		        {
		            if (OnAssetBundleLoadCompleted != null)
		            {
		                OnAssetBundleLoadCompleted();
		                OnAssetBundleLoadCompleted = null;
		            }
		        }
		    }
		    else
		    {
		        if (OnAssetBundleLoadCompleted != null)
		        {
		            OnAssetBundleLoadCompleted();
		            OnAssetBundleLoadCompleted = null;
		        }
		    }
		}

		// Returns a bool to inform that an AssetBundleRequest has been made!
		private bool LoadAssetBundle(string bundleName)
		{
		    if (bundleName != null)
		    {
		        // Load AssetBundle if not already loaded
		        if (!_loadedBundles.Contains(bundleName) && !AssetProvider.Instance.IsAssetBundleLoaded(bundleName))
		        {
		            AssetProvider.Instance.LoadAssetBundle(bundleName, OnAssetBundleLoaded);
		            return true;
		        }
		    }

		    return false;
		}

		private void OnAssetBundleLoaded(FileResponseVO fileResponseVo)
		{
			if (fileResponseVo != null)
			{
				if (fileResponseVo.AssetBundle != null || fileResponseVo.IsAssetBundleAlreadyLoaded)
				{
					// A response flagged as already loaded counts as a success.
					_loadedBundles.Add(fileResponseVo.AssetBundleName);

					if(_bundlesToLoad != null)
					{
						_bundlesToLoad.Remove(fileResponseVo.AssetBundleName);
					}
				}
				else
				{
					// A failed bundle is taken off _bundlesToLoad, so the completion callback does
					// not wait on it.
					GGLog.LogError("[AssetBundlePreloadService] Load of Asset Bundle: '" + fileResponseVo.AssetBundleName + "' Failed!", LogMessageType.Assets);

					if (_bundlesToLoad != null)
					{
						_bundlesToLoad.Remove(fileResponseVo.AssetBundleName);
					}
				}

				// The callback fires only when this answer empties the pending list, whether the
				// load succeeded or failed.
				if (_bundlesToLoad != null && _bundlesToLoad.Count <= 0)
				{
					if (OnAssetBundleLoadCompleted != null)
					{
						OnAssetBundleLoadCompleted();
						OnAssetBundleLoadCompleted = null;
					}
				}
			}
			else
			{
				// A null response removes nothing from the pending list and fires no callback.
				GGLog.LogError("[AssetBundlePreloadService] File Response VO is NULL!", LogMessageType.Assets);
			}
		}

		#endregion
	}
}
