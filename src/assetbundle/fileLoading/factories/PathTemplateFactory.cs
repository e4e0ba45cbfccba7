/*
 * Reads the 'PathTemplate' object of the asset version JSON into a dictionary keyed by template
 * name. ExternalAssetVersionFactory uses that dictionary to replace '{name}' variables in paths.
 * Each template needs a 'Path'. The local path and the device-specific path are optional and stay
 * null when absent. An entry with an empty name or an empty Path is logged as a warning and left
 * out; it does not fail the whole parse.
 */
using System.Collections.Generic;
using com.elroria.assetbundle.fileLoading.vo;
using com.elroria.ggLog;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace com.elroria.assetbundle.fileLoading.factories
{
    public static class PathTemplateFactory
    {
        private const string JsonKeyPathTemplate = "PathTemplate";
        private const string JsonKeyPath = "Path";
        private const string JsonKeyLocalPath = "LocalPath";
        private const string JsonKeyHockeyAppPath = "HockeyAppPath";

        public static Dictionary<string, PathTemplateVO> GetPathTemplates(JObject assetFilesVersionJObject)
        {
            // build dictionary of path templates
            Dictionary<string, PathTemplateVO> pathTemplates = new Dictionary<string, PathTemplateVO>();
            var pathTemplateJObject = assetFilesVersionJObject[JsonKeyPathTemplate].Value<JObject>();

            foreach (var pathTemplate in pathTemplateJObject.Properties())
            {
                var key = pathTemplate.Name;
                var keyElement = pathTemplate.Value;
                // Indexing a missing key on a JSON object yields null, and the checks below turn
                // that null into a null field.
                var localPathElement = keyElement[JsonKeyLocalPath];
                var hockeyAppPathElement = keyElement[JsonKeyHockeyAppPath];

                var pathTemplateVO = new PathTemplateVO();
                pathTemplateVO.Key = key;
                pathTemplateVO.Path = keyElement[JsonKeyPath].Value<string>();
                pathTemplateVO.LocalPath = localPathElement != null ? localPathElement.Value<string>() : null;
                pathTemplateVO.HockeyAppPath = hockeyAppPathElement != null ? hockeyAppPathElement.Value<string>() : null;

                // For example, a template whose 'Path' is an empty string is skipped, so '{name}'
                // stays unreplaced in any path that uses it.
                if (!string.IsNullOrEmpty(pathTemplateVO.Key) && !string.IsNullOrEmpty(pathTemplateVO.Path))
                {
                    pathTemplates.Add(pathTemplateVO.Key, pathTemplateVO);
                }
                else
                {
                    GGLog.Log(LogType.Warning, ("key or value is missing for path template (" + pathTemplateVO.Key + " = " + pathTemplateVO.Path + ")"),
                        LogMessageType.FileLoading);
                }
            }
            return pathTemplates;
        }
    }
}
