/*
 * Keeps static, process-wide registries: loaded asset bundles keyed by the last path segment of
 * their name, and pending WWW downloads keyed by the name exactly as given. Init creates one
 * persistent GameObject carrying this component so that Update runs every frame. Each frame,
 * Update registers every finished download that produced a bundle. It drops every finished
 * request, whether or not a bundle arrived. The class also holds the platform manifest that
 * callers set and read.
 */
using com.elroria.assetbundle.fileLoading.vo;
using com.elroria.ggLog;
using System.Collections.Generic;
using UnityEngine;

namespace com.elroria.assetbundle.utils.helpers
{
	public class AssetBundleManager : MonoBehaviour
	{
		// stores loaded asset bundles by name
		private static Dictionary<string, FileResponseVO> m_LoadedAssetBundles = new Dictionary<string, FileResponseVO>();

		// stores pending download requests by asset bundle name
		private static Dictionary<string, WWW> m_WWWRequests = new Dictionary<string, WWW>();

		// m_PlatformManifest is set after loading platform manifest bundle
		private static AssetBundleManifest m_PlatformManifest = null;

		/// <summary>
		/// Set only by Init and null until Init has run; the static registries work without it.
		/// </summary>
		public static AssetBundleManager Instance { get; private set; }

		public static void Init()
		{
			// Repeated calls reuse the existing instance, so no second object is created.
			if (Instance == null)
			{
				GameObject go = new GameObject("AssetBundleManager", typeof(AssetBundleManager));
				Instance = go.GetComponent<AssetBundleManager>();
				// Keeps the object, and so its Update polling, alive across scene loads.
				DontDestroyOnLoad(go);
			}
		}

		public static void SetLoadedAssetBundle(string assetBundleName, FileResponseVO assetBundle)
		{
			// "bundles/android/ui" becomes "ui", so bundles in different folders with the same
			// last segment share one slot.
			assetBundleName = ExtractJustLastPartFrom(assetBundleName);

			if (m_LoadedAssetBundles.ContainsKey(assetBundleName))
			{
				GGLog.LogWarning("Replacing Bundle " + assetBundleName, LogMessageType.AssetBundleManager);
			}

			GGLog.Log("Setting " + assetBundleName, LogMessageType.AssetBundleManager);
			// Indexer assignment overwrites an existing entry, where Add would throw.
			m_LoadedAssetBundles[assetBundleName] = assetBundle;
		}

		public static FileResponseVO GetLoadedAssetBundle(string assetBundleName)
		{
			assetBundleName = ExtractJustLastPartFrom(assetBundleName);

			FileResponseVO assetBundle = null;
			bool foundBundle = m_LoadedAssetBundles.TryGetValue(assetBundleName, out assetBundle);

			if (foundBundle)
			{
				GGLog.Log("Asset Found: " + assetBundleName, LogMessageType.AssetBundleManager);
			}
			else
			{
				GGLog.Log("Asset Not Found: " + assetBundleName, LogMessageType.AssetBundleManager);
			}

			// Null when the name is not registered, so callers must check for it.
			return assetBundle;
		}

		public static void RemoveAssetBundleReference(string assetBundleName)
		{
			assetBundleName = ExtractJustLastPartFrom(assetBundleName);

			if (!m_LoadedAssetBundles.ContainsKey(assetBundleName))
			{
				// Removing an unknown name only logs an error; nothing throws.
				GGLog.LogError("Bundle " + assetBundleName + " not assigned", LogMessageType.AssetBundleManager);
				return;
			}

			GGLog.Log("Removing " + assetBundleName, LogMessageType.AssetBundleManager);
			m_LoadedAssetBundles.Remove(assetBundleName);
		}

		public static AssetBundleManifest GetPlatformManifest()
		{
			return m_PlatformManifest;
		}

		public static void SetPlatformManifest(AssetBundleManifest platformManifest)
		{
			m_PlatformManifest = platformManifest;
		}

		public static void AddWWW(string assetBundleName, WWW www)
		{
			// A second request for the same name is ignored and the first WWW is kept.
			if (m_WWWRequests.ContainsKey(assetBundleName))
			{
				GGLog.LogWarning("Existing WWW Request for " + assetBundleName, LogMessageType.AssetBundleManager);
				return;
			}

			GGLog.Log("Adding WWW Request for: " + assetBundleName, LogMessageType.AssetBundleManager);
			m_WWWRequests.Add(assetBundleName, www);
		}

		public static WWW GetWWWRequest(string assetBundleName)
		{
			WWW www = null;
			bool foundWWW = m_WWWRequests.TryGetValue(assetBundleName, out www);

			if (foundWWW)
			{
				GGLog.Log("WWW Found: " + assetBundleName, LogMessageType.AssetBundleManager);
			}
			else
			{
				GGLog.Log("WWW Not Found: " + assetBundleName, LogMessageType.AssetBundleManager);
			}

			return www;
		}

		public void Update()
		{
			// Keys are gathered and removed after the loop, because changing a Dictionary while
			// enumerating it throws.
			List<string> removeWWWRequests = new List<string>();

			foreach (KeyValuePair<string, WWW> entry in m_WWWRequests)
			{
				WWW www = entry.Value;

				if (www.isDone)
				{
					GGLog.Log("WWW Finished: " + entry.Key, LogMessageType.AssetBundleManager);
					removeWWWRequests.Add(entry.Key);

					// A finished request with no bundle is still dropped below, just not
					// registered.
					if (www.assetBundle != null)
					{
						// Register the AssetBundle (see above)
						GGLog.Log("Asset registered for: " + entry.Key, LogMessageType.AssetBundleManager);
						FileResponseVO assetBundle = new FileResponseVO(www, true, 0);
						// The key is the full request name, which SetLoadedAssetBundle trims to
						// its last segment.
						SetLoadedAssetBundle(entry.Key, assetBundle);
					}
					else
					{
						GGLog.LogWarning("Asset NOT registered for: " + entry.Key, LogMessageType.AssetBundleManager);
					}
				}
			}

			for (int i = 0; i < removeWWWRequests.Count; i++)
			{
				m_WWWRequests.Remove(removeWWWRequests[i]);
			}
		}

		private static string ExtractJustLastPartFrom(string assetBundleName)
		{
			// With no slash, LastIndexOf returns -1 and Substring(0) keeps the whole name. A
			// trailing slash yields an empty key, and null input throws.
			var index = assetBundleName.LastIndexOf("/");
			return assetBundleName.Substring(index + 1);
		}
	}
}
