/*
 * Prepares the asset bundle system by setting Unity's cache size limit and then loading two things
 * whose completions may arrive in either order. One is the platform manifest, acquired through
 * AssetBundleModel. The other is the AssetDatabase text, reused from AssetBundleManager if already
 * loaded or else requested at high priority. The text is parsed into asset-to-bundle mappings.
 * Each completion sets its flag and calls CheckRelease, and the retained command is released once
 * both flags are set. A failed AssetDatabase download logs an error, offers a reconnect that loads
 * the Reset scene, and fails the command.
 */
using System;
using UnityEngine;
using strange.extensions.command.impl;
using com.elroria.assetbundle.fileLoading.model.assetBundles;
using com.elroria.assetbundle.fileLoading.signal;
using com.elroria.assetbundle.fileLoading.vo;
using com.elroria.assetbundle.fileLoading.delegates;
using com.elroria.assetbundle.fileLoading.enums;
using com.elroria.assetbundle.utils.helpers;
using com.elroria.ggLog;
using com.elroria.assetbundle.platform.model;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.view.views;

namespace com.elroria.assetbundle.fileLoading.controller.assetbundles
{
    public class InitAssetBundleDatabaseCommand : Command
    {
        [Inject]
        public AssetBundleModel AssetBundleModel { get; set; }

        [Inject]
        public FileRequestSignal FileRequestSignal { get; set; }

        [Inject]
        public IPlatformModel PlatformModel { get; set; }

        [Inject]
        public LoadSceneSignal LoadSceneSignal { get; set; }

        /// <summary>
        /// 209715200 bytes is 200 × 1024 × 1024, that is 200 MiB.
        /// </summary>
        private const int MaximumCacheDiskSpaceInBytes = 209715200;

        private bool manifestLoaded;
        private bool databaseLoaded;

        public override void Execute()
        {
            // Both flags are cleared on every Execute, so Release depends only on completions from
            // this run.
            manifestLoaded = false;
            databaseLoaded = false;
            Retain();

            Caching.maximumAvailableDiskSpace = MaximumCacheDiskSpaceInBytes;

            AssetBundleModel.AcquirePlatformManifest(ManifestLoaded, PlatformModel.CurrentPlatform.AssetBundleFolderName);

            // A response stored by an earlier run is parsed directly and the download is skipped.
            FileResponseVO fileResponseVO = AssetBundleManager.GetLoadedAssetBundle("AssetDatabase");
            if (fileResponseVO != null)
            {
                GenerateAssetDatabase(fileResponseVO.Text);
            }
            else
            {
                var externalAssetDatabaseRequestVO = new FileRequestVO("AssetDatabase", false, FileDownloadPriority.High);
                FileRequestSignal.Dispatch(externalAssetDatabaseRequestVO, (responseVO) =>
                {
                    // Only a null Error counts as success here, and the response is stored so that
                    // later runs can reuse it.
                    if (responseVO.Error == null)
                    {
                        AssetBundleManager.SetLoadedAssetBundle("AssetDatabase", responseVO);

                        GenerateAssetDatabase(responseVO.Text);
                    }
                    else
                    {
                        HandleError(responseVO);
                    }
                });
            }
        }

        private void ManifestLoaded()
        {
            manifestLoaded = true;
            CheckRelease();
        }

        private void HandleError(FileResponseVO response)
        {
            GGLog.LogError("Couldn't download the AssetDatabase file\n" + response.Error, LogMessageType.Assets);

            var loading = LoadingPanelView.Instance;
            if (loading != null)
            {
                loading.ShowWarning("generic_loading_error2", "generic_button_reconnect", () =>
                {
                    LoadSceneSignal.Dispatch(SceneEnum.Reset, new System.Collections.Generic.Dictionary<string, object>(), false);
                });
            }
            // Fails the command after the warning is queued. Since databaseLoaded never becomes
            // true, a later manifest completion will not release it.
            Fail();
        }

        private void GenerateAssetDatabase(string text)
        {
            // A null text leaves databaseLoaded false, so CheckRelease is not reached from this
            // path.
            if (text != null)
            {
                // Entries are separated by '|' and each splits only at its first '-'. Entries with
                // no '-' are skipped. For "\r\nbase-a,b|ui-c", "\r\nbase" is cleaned to the bundle
                // "base" with assets "a" and "b", and "ui" gets "c". Asset names are not trimmed.
                var packages = text.Split('|');
                foreach (var packageEntry in packages)
                {
                    if (packageEntry.Contains("-"))
                    {
                        var parts = packageEntry.Split(new[] { '-' }, 2);
                        var assetArray = parts[1].Split(',');
                        var bundlename = parts[0].Replace("\r\n",string.Empty).Trim();

                        for (int i = 0; i < assetArray.Length; i++)
                        {
                            var assetName = assetArray[i];
                            MapAssetToAssetBundle(assetName, bundlename);
                        }
                    }
                }

                databaseLoaded = true;
                CheckRelease();
            }
        }

        private void MapAssetToAssetBundle(string assetName, string bundlename)
        {
            // When the model refuses the mapping, the bundle already holding the asset is looked
            // up. A warning is logged only if it differs, so a repeated identical pair stays
            // silent.
            if(!AssetBundleModel.SetAssetToAssetBundleDependency(assetName, bundlename))
            {
                string alreadyMappedBundlename = AssetBundleModel.GetAssetBundleNameContainingAsset(assetName);
                if(!alreadyMappedBundlename.Equals(bundlename))
                {
                    GGLog.LogWarning("Not linking asset '" + assetName + "' to bundle '" + bundlename + "'! It is already linked to bundle '" + alreadyMappedBundlename + "'", LogMessageType.Assets);
                }
            }
        }

        /// <summary>
        /// Called from both completions, so whichever of the manifest or the database finishes last
        /// triggers the single Release.
        /// </summary>
        private void CheckRelease()
        {
            if (databaseLoaded && manifestLoaded)
            {
                GGLog.Log("Manifest and AssetDatabase are loaded, release command!", LogMessageType.FileLoading);
                Release();
            }
        }
    }
}
