/*
 * Contract for objects that set up an asset ID, request the Unity asset and receive it in
 * OnAssetLoaded, with two variation enums defined alongside.
 */
using System;
using UnityEngine;

namespace com.elroria.assetbundle.assetprovider
{
	public interface IAssetProvidable<T> where T : UnityEngine.Object
	{
		void OnAssetLoaded (T asset);
		void Setup (string assetId, string resourcesPath = "", bool requestImmediately = false);
		void RequestAsset ();
	}

	public enum VariationType
	{
		None,
		Normal,
		Event,
		Mixed
	}

	public enum VariationPriorityType
	{
		Normal,
		Prioritary,
		Mixed
	}
}
