/*
 * Builds an AssetVersionJsonVO that maps each 'ExternalFile' entry of the asset version JSON to a
 * resolved path and a version. ParseExternalVersionFiles parses the text and collects the
 * 'PathTemplate' section through PathTemplateFactory. For each entry it picks a version: one per
 * language, one fixed by environment, or the entry's own. It then passes the entry's path through
 * ReplacePathVariables. That method fills template variables first, then the language code, bundle
 * name and version, and last the environment's own path patterns. Unparsable JSON or an entry
 * without a path is logged and thrown as an exception, not skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.elroria.assetbundle.fileLoading.vo;
using com.elroria.assetbundle.fileLoading.vo.assetVersionJson;
using com.elroria.assetbundle.locale.model;
using com.elroria.environment.environments;
using com.elroria.environment.environments.enums;
using com.elroria.environment.path.model;
using com.elroria.ggLog;
using Newtonsoft.Json.Linq;
using strange.extensions.injector.api;
using UnityEngine;

namespace com.elroria.assetbundle.fileLoading.factories
{
    public class ExternalAssetVersionFactory
    {
        /// <summary>
        /// These delimiters mark a variable inside a path string, so a template named 'Cdn' is
        /// matched as '{Cdn}'.
        /// </summary>
        private const char VariableStart = '{';
        private const char VariableEnd = '}';

        private const string JsonKeyExternalFiles = "ExternalFile";
        private const string JsonKeyPath = "Path";

        private const string JsonKeyVersion = "Version";

        private readonly IEnvironment environment;
        private readonly IEnvironmentPathModel environmentPathModel;
        private readonly ILocaleModel localeModel;

        /// <summary>
        /// These built-in variables are replaced after all path templates, in the order set by
        /// ReplacePathVariables.
        /// </summary>
        private static readonly string variableVersion = VariableStart + "Version" + VariableEnd;
        private static readonly string variableLanguageCode = VariableStart + "LanguageCode" + VariableEnd;
        private static readonly string variableAssetBundleName = VariableStart + "AssetBundleName" + VariableEnd;

        /// <summary>
        /// The three services are resolved once here, so every later parse uses the environment and
        /// locale model fetched at construction.
        /// </summary>
        public ExternalAssetVersionFactory(IInjectionBinder injectionBinder)
        {
            environment = injectionBinder.GetInstance<IEnvironment>();
            environmentPathModel = injectionBinder.GetInstance<IEnvironmentPathModel>();
            localeModel = injectionBinder.GetInstance<ILocaleModel>();
        }

        public AssetVersionJsonVO ParseExternalVersionFiles(string configVersionJson, string assetVersionJson)
        {
            JObject assetVersionJObject = ParseAssetVersionJson(assetVersionJson);
            Dictionary<string, PathTemplateVO> pathTemplates = PathTemplateFactory.GetPathTemplates(assetVersionJObject);

            JObject externalFileJObject = assetVersionJObject[JsonKeyExternalFiles].Value<JObject>();
            if (externalFileJObject == null)
            {
                GGLog.Log(LogType.Exception, ("Key 'ExternalFile' could not be found in asset versions file"), LogMessageType.FileLoading);
                throw new Exception("Key 'ExternalFile' could not be found in asset versions file");
            }

            AssetVersionJsonVO externalVersions = new AssetVersionJsonVO();
            // Each property name becomes the key in Files. Its value must be an object with a
            // 'Path' string, and, depending on the name, a 'Version' field.
            foreach (KeyValuePair<string, JToken> externalFile in externalFileJObject)
            {
                var shortFileName = externalFile.Key;
                var externalFileInfo = externalFile.Value;
                var filePath = externalFileInfo.Value<string>(JsonKeyPath);

                if (string.IsNullOrEmpty(filePath))
                {
                    GGLog.Log(LogType.Exception, ("'Path'-key has not been found for 'ExternalFile'-entry '" + shortFileName + "' in asset version file"), LogMessageType.FileLoading);
                    throw new Exception("'Path'-key has not been found for 'ExternalFile'-entry '" + shortFileName + "' in asset version file");
                }

                string fileVersion;
                // This is the default version for the two XML entries. Live and PreClient
                // environments use a fixed version string instead.
                string versionForTestOrLiveLocale = "latest";
                if (environment.Type == EnvironmentType.Live || environment.Type == EnvironmentType.PreClient)
                {
                    versionForTestOrLiveLocale = "1007000";
                }

                switch (shortFileName)
                {
                    case "IcuLanguageLibrary":
                        // For this entry 'Version' is an object keyed by language code, and the
                        // current language selects the version. For example, with language code
                        // 'de' the string under 'de' is used.
                        var icuLanguageVersion = externalFileInfo.Value<JToken>(JsonKeyVersion);
                        fileVersion = icuLanguageVersion.Value<string>(localeModel.CurrentLanguageCode);
                        break;
                    case "NetworkXml":
                        fileVersion = versionForTestOrLiveLocale;
                        break;
                    case "CountryXml":
                        fileVersion = versionForTestOrLiveLocale;
                        break;
                    default:
                        fileVersion = externalFileInfo.Value<string>(JsonKeyVersion);
                        break;
                }

                // The chosen version is also substituted for {Version} inside the path.
                filePath = ReplacePathVariables(filePath, pathTemplates, fileVersion);

                // The stored path is the resolved one, paired with the same version that was used
                // to resolve it.
                externalVersions.Files[shortFileName] = new VersionedFileVO(filePath, fileVersion);
            }

            return externalVersions;
        }

        private string ReplacePathVariables(string path, Dictionary<string, PathTemplateVO> pathTemplates, string version)
        {
            foreach (KeyValuePair<string, PathTemplateVO> pathTemplate in pathTemplates)
            {
                var replacement = pathTemplate.Value.Path;

                // In the editor a non-empty LocalPath overrides the template's Path, and on
                // development devices a non-empty device-specific path does. All other
                // environments use Path.
                if (environment.Type == EnvironmentType.DevelopmentUnityEditor)
                {
                    if (!string.IsNullOrEmpty(pathTemplate.Value.LocalPath))
                    {
                        replacement = pathTemplate.Value.LocalPath;
                    }
                }

                if (environment.Type == EnvironmentType.DevelopmentDevice)
                {
                    if (!string.IsNullOrEmpty(pathTemplate.Value.HockeyAppPath))
                    {
                        replacement = pathTemplate.Value.HockeyAppPath;
                    }
                }

                // Only the exact '{Key}' form is replaced; a path without it is left unchanged.
                path = path.Replace(VariableStart + pathTemplate.Key + VariableEnd, replacement);
            }

            path = path.Replace(variableLanguageCode, localeModel.CurrentLanguageCode);

            // {AssetBundleName} must not include a directory path in case it is used for constructing an external URL.
            if (path.Contains(variableAssetBundleName))
            {
                // The value used is the text after the last '/' of the path as it stands here,
                // after template and language substitution.
                string[] parts = path.Split('/');
                var assetBundleName = parts[parts.Length - 1];
                path = path.Replace(variableAssetBundleName, assetBundleName);
            }

            path = path.Replace(variableVersion, version);

            // replace variables defined in the current environment path
            path = environmentPathModel.ConvertPatternToPath(path);

            return path;
        }

        /// <summary>
        /// On any parse failure this logs the error and throws a new Exception whose message
        /// carries the original exception's text.
        /// </summary>
        private static JObject ParseAssetVersionJson(string assetVersionJson)
        {
            JObject serverFilesJObject;

            try
            {
                serverFilesJObject = JObject.Parse(assetVersionJson);
            }
            catch (Exception ex)
            {
                GGLog.Log(LogType.Exception, ("Failed to parse asset files version file: " + ex), LogMessageType.FileLoading);
                throw new Exception("Failed to parse asset files version file: " + ex);
            }

            return serverFilesJObject;
        }
    }
}
