/*
 * Initializes file versioning as a chain of callbacks while the command stays retained. It first
 * requests the config version file, then the asset version file, which comes from the local asset
 * folder when the config request failed. Both texts are then parsed as external versions. Next it
 * reads the local version file from disk, parses it, marks the model initialized and releases. If
 * the asset version file fails, the model is told to ignore further requests and the command is
 * released without initializing.
 */
using System.IO;
using com.elroria.assetbundle.fileLoading.delegates;
using com.elroria.assetbundle.fileLoading.enums;
using com.elroria.assetbundle.fileLoading.model;
using com.elroria.assetbundle.fileLoading.signal;
using com.elroria.assetbundle.fileLoading.vo;
using com.elroria.ggLog;
using com.elroria.environment.path.model;
using com.elroria.environment.signal;
using strange.extensions.command.impl;
using UnityEngine;

namespace com.elroria.assetbundle.fileLoading.controller
{
    public class SyncAssetBundleVersionFileCommand : Command
    {
        [Inject]
        public IFileDataModel FileDataModel { private get; set; }

        [Inject]
        public FileRequestSignal RequestSignal { private get; set; }

        [Inject]
        public IEnvironmentPathModel EnvironmentPathModel { private get; set; }

        [Inject]
        public UpdateEnvironmentDataSignal UpdateEnvironmentDataSignal { private get; set; }

        /// <summary>
        /// Carries the config version text from the first callback to the parse step. It stays null
        /// when the config request failed and is passed on as null.
        /// </summary>
        private string externalConfigVersionFileJson;

        public override void Execute()
        {
            // Keeps the command alive across the asynchronous callbacks. Both outcomes of the
            // asset version request end in Release.
            Retain();

            LoadExternalConfigVersionFile();
        }

        private void LoadExternalConfigVersionFile()
        {
            string externalConfigVersionFilePath = EnvironmentPathModel.Environment.PathPatterns.ConfigFilesVersionFilePath;
            var externalConfigVersionFileRequestVo = new FileRequestVO(externalConfigVersionFilePath, FileDownloadPriority.High);

            RequestSignal.Dispatch(externalConfigVersionFileRequestVo, HandleExternalConfigVersionFileLoaded);
        }

        private void HandleExternalConfigVersionFileLoaded(FileResponseVO externalConfigVersionFileResponseVo)
        {
            // Dispatched before the outcome is checked, so it fires on success and on failure
            // alike.
            UpdateEnvironmentDataSignal.Dispatch();

            if (string.IsNullOrEmpty(externalConfigVersionFileResponseVo.Error))
            {
                externalConfigVersionFileJson = externalConfigVersionFileResponseVo.Text;
            }
            else
            {
                // Switching to local-only here decides where LoadExternalAssetsVersionFile looks
                // next.
                FileDataModel.UseOnlyLocalFiles = true;
            }

            LoadExternalAssetsVersionFile();
        }

        private void LoadExternalAssetsVersionFile()
        {
            string externalAssetsVersionFilePath;

            if (FileDataModel.UseOnlyLocalFiles)
            {
                externalAssetsVersionFilePath = EnvironmentPathModel.Environment.PathPatterns.LocalAssetRootFolder + "/version.json";
            }
            else
            {
                externalAssetsVersionFilePath = EnvironmentPathModel.Environment.PathPatterns.AssetFilesVersionFilePath;
            }

            var externalAssetsVersionFileRequestVo = new FileRequestVO(externalAssetsVersionFilePath, FileDownloadPriority.High);
            
            RequestSignal.Dispatch(externalAssetsVersionFileRequestVo, HandleExternalAssetVersionFileLoaded);
        }

        private void HandleExternalAssetVersionFileLoaded(FileResponseVO externalAssetVersionFileResponseVo)
        {
            if (string.IsNullOrEmpty(externalAssetVersionFileResponseVo.Error) == false)
            {
                GGLog.Log(LogType.Log, "Failed to load asset version file", LogMessageType.FileLoading);
                ErrorHandlingExternalFile();
                return;
            }

            // Both external texts are parsed in one call. This only works because the config text
            // was stored earlier in the chain.
            FileDataModel.ParseExternalVersionFiles(externalConfigVersionFileJson, externalAssetVersionFileResponseVo.Text);

            LoadLocalVersionFile();
        }

        private void LoadLocalVersionFile()
        {
            string localAssetsVersionFilePath = FileDataModel.GetLocalFilePath(FileDataModel.LocalVersionFileName);

            GGLog.Log("LoadLocalVersionFile, path: " + localAssetsVersionFilePath, LogMessageType.FileLoading);

            var localAssetsVersionFileText = string.Empty;
            
            // A missing or unreadable local version file leaves the text empty, and that empty
            // text is still parsed, so initialization carries on.
            if (File.Exists(localAssetsVersionFilePath))
            {
                try
                {
                    localAssetsVersionFileText = File.ReadAllText(localAssetsVersionFilePath);  
                }
                catch (System.Exception exception)
                {
                    GGLog.Log(LogType.Warning, exception.ToString(), LogMessageType.FileLoading);
                }
            }
            
            FileDataModel.ParseLocalVersionFile(localAssetsVersionFileText);
                

            // Reached only on the success path. The error path leaves IsInitialized untouched.
            FileDataModel.IsInitialized = true;

            Release();
        }

        private void ErrorHandlingExternalFile()
        {
            FileDataModel.IgnoreRequests = true; // the asset version file could not be loaded, so further file requests are ignored

            Release();
        }
    }
}
