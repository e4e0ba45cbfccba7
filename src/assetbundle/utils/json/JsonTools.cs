/*
 * Wraps Newtonsoft.Json for parsing, writing and populating objects. It adds JToken extension
 * readers that return a default (false, 0 or empty string) on a missing key; the required variants
 * log a warning, and the optional ones stay silent. It also builds the version descriptor from
 * version JSON text, which must contain ExternalFile and PathTemplate objects, and it reads that
 * text from a file on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.elroria.assetbundle.fileLoading.vo;
using com.elroria.assetbundle.fileLoading.vo.assetVersionJson;
using com.elroria.ggLog;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.elroria.assetbundle.utils.json
{
    public static class JsonTools
    {
	    public static T ParseJson<T>(string data)
	    {
		    return JsonConvert.DeserializeObject<T>(data);
	    }


	    public static string WriteJson<T>(T data)
	    {
		    return JsonConvert.SerializeObject(data, Formatting.Indented);
	    }

		public static void AppendJsonStringToObject<T>(T jsonVO, string jsonData)
	    {
		    // Overwrites matching members of the existing object in place instead of creating a
		    // new one.
		    JsonConvert.PopulateObject(jsonData, jsonVO);
	    }

	    public static bool GetBoolean(this JToken json, string key, LogMessageType logMessageType)
		{
			// On a JObject, a missing key yields null rather than throwing.
			JToken value = json[key];
			if (value == null)
			{
				GGLog.LogWarning(key + " not found in " + json, logMessageType);
				return false;
			}

			bool booleanValue;
			// Parses the token's text, so true and "True" both work. On failure TryParse leaves
			// false, which is still returned after the warning.
			if (!bool.TryParse(value.ToString(), out booleanValue))
			{
				GGLog.LogWarning(key + " is not a boolean value in " + json, logMessageType);
			}

			return booleanValue;
		}

	    public static int GetInteger(this JToken json, String key, LogMessageType logMessageType)
		{
			JToken value = json[key];
			if (value == null)
			{
				GGLog.LogWarning(key + " not found in " + json, logMessageType);
				return 0;
			}

			int integerValue;
			// 12 or "12" parse to 12, while 1.5 or "abc" log a warning and return 0.
			if (!Int32.TryParse(value.ToString(), out integerValue))
			{
				GGLog.LogWarning(key + " is not an integer value in " + json, logMessageType);
			}

			return integerValue;
		}


		public static string GetString(this JToken json, String key, LogMessageType logMessageType)
		{
			JToken value = json[key];
			if (value == null)
			{
				GGLog.LogWarning(key + " not found in " + json, logMessageType);
				return string.Empty;
			}

			// Non-string tokens return their text form; objects and arrays come back as indented
			// JSON.
			string stringValue = value.ToString();

			return stringValue;
		}


		/*** Optionals ***/

		public static bool GetOptionalBoolean(this JToken json, String key)
		{
			JToken value = json[key];
			if (value == null)
				return false;

			bool booleanValue;
			// The parse result is ignored, so unparseable values silently become false.
			bool.TryParse(value.ToString(), out booleanValue);

			return booleanValue;
		}

		public static int GetOptionalInteger(this JToken json, String key)
		{
			JToken value = json[key];
			if (value == null)
				return 0;

			int integerValue;
			// The parse result is ignored, so unparseable values silently become 0.
			Int32.TryParse(value.ToString(), out integerValue);

			return integerValue;
		}

		public static string GetOptionalString(this JToken json, String key)
		{
			JToken value = json[key];
			if (value == null)
				return string.Empty;

			string stringValue = value.ToString();

			return stringValue;
		}


		public static string GetName(this JToken json, LogMessageType logMessageType)
		{
			// Only a JProperty carries a name; plain value tokens log a warning and return an
			// empty string.
			JProperty property = json as JProperty;

			if (property == null)
			{
				GGLog.LogWarning("JToken is no property, failed to get name: " + json, logMessageType);
				return string.Empty;
			}

			return property.Name;
		}

		public static Dictionary<int, int> GetIntToIntDictionary(this JToken json, string key, LogMessageType logMessageType)
		{
			Dictionary<int, int> dictionary = new Dictionary<int, int>();

			JToken content;
			try
			{
				// Indexing a token that does not accept string keys, such as an array, throws, so
				// that case is caught here.
				content = json[key];
			}
			catch
			{
				GGLog.LogWarning(key + " not found in " + json, logMessageType);
				return dictionary;
			}

			if (content == null)
			{
				GGLog.LogWarning(key + " not found in " + json, logMessageType);
				return dictionary;
			}

			// {"1": 5, "2": "7"} gives {1→5, 2→7}. Entries with a non-integer name or value are
			// skipped with a warning.
			foreach (JToken entry in content)
			{
				JProperty property = entry as JProperty;
				if (property == null)
				{
					GGLog.LogWarning(entry + " is not a JProperty", logMessageType);
					continue;
				}

				int keyInt;
				if (!Int32.TryParse(property.Name, out keyInt))
				{
					GGLog.LogWarning(property.Name + " is not an integer", logMessageType);
					continue;
				}

				int value;
				if (!Int32.TryParse(property.Value.ToString(), out value))
				{
					GGLog.LogWarning(property.Value + " is not an integer", logMessageType);
					continue;
				}

				// "1" and "01" both parse to 1, so the later entry overwrites the earlier one.
				dictionary[keyInt] = value;
			}

			return dictionary;
		}


		public static VersionJsonVO BuildAssetsVersionJsonVo(string jsonFileContent)
		{
			const string JSON_TOKEN_PATH = "Path";
			const string JSON_TOKEN_VERSION = "Version";
			const string JSON_TOKEN_LOCAL_PATH = "LocalPath";
			const string JSON_TOKEN_EXTERNAL_FILE = "ExternalFile";
			const string JSON_TOKEN_PATH_TEMPLATE = "PathTemplate";
			const string JSON_TOKEN_HOCKEY_APP_PATH = "HockeyAppPath";

			VersionJsonVO retVal = null;

			// Null or empty content returns null without throwing; content lacking either required
			// section throws.
			if (!string.IsNullOrEmpty(jsonFileContent))
			{
				JObject json = null;

				try
				{
					json = JObject.Parse(jsonFileContent);
				}
				catch (System.Exception e)
				{
					// The caught exception survives only as text in the message, not as an
					// InnerException.
					throw new System.Exception("Failed to parse asset version JSON file: " + e);
				}

				retVal = new VersionJsonVO();

				if (json != null && json[JSON_TOKEN_EXTERNAL_FILE] != null)
				{
					JObject externalFileNodes = json[JSON_TOKEN_EXTERNAL_FILE].Value<JObject>();

					if (externalFileNodes != null)
					{
						foreach (KeyValuePair<string, JToken> item in externalFileNodes)
						{
							// {"config": {"Path": "cfg.json", "Version": "3"}} adds key "config"
							// with those two strings; a missing field gives null.
							retVal.ExternalFile.Add(item.Key, new VersionedFileVO(item.Value.Value<string>(JSON_TOKEN_PATH), item.Value.Value<string>(JSON_TOKEN_VERSION)));
						}
					}
				}
				else
				{
					throw new System.Exception("Failed to get External Files List from version JSON file");
				}

				// Checked only after ExternalFile succeeds, so content missing both sections
				// reports only the ExternalFile error.
				if (json[JSON_TOKEN_PATH_TEMPLATE] != null)
				{
					JObject pathTemplates = json[JSON_TOKEN_PATH_TEMPLATE].Value<JObject>();

					if (pathTemplates != null)
					{
						foreach (KeyValuePair<string, JToken> item in pathTemplates)
						{
							// Each template keeps its Path, LocalPath and HockeyAppPath strings;
							// any missing field becomes null.
							retVal.PathTemplate.Add(item.Key,
								new PathTemplateVo()
								{
									Path = item.Value.Value<string>(JSON_TOKEN_PATH),
									LocalPath = item.Value.Value<string>(JSON_TOKEN_LOCAL_PATH),
									HockeyAppPath = item.Value.Value<string>(JSON_TOKEN_HOCKEY_APP_PATH)
								});
						}
					}
				}
				else
				{
					throw new System.Exception("Failed to get Path Templates List from version JSON file");
				}
			}

			return retVal;
		}

		public static string GetVersionJsonFileContent(string versionFilePath)
		{
			string retVal = null;

			// A null or empty path returns null without logging.
			if (!string.IsNullOrEmpty(versionFilePath))
			{
				// A missing file is logged and yields null; a failed read throws with the cause
				// attached.
				if (File.Exists(versionFilePath))
				{
					try
					{
						retVal = File.ReadAllText(versionFilePath);
					}
					catch (System.Exception e)
					{
						throw new System.Exception("(JsonTools) Failed to load Version.json at: '" + versionFilePath + "'", e);
					}
				}
				else
				{
					GGLog.LogError("(JsonTools) Failed to find Version.json at: '" + versionFilePath + "', No such file!", LogMessageType.Assets);
				}
			}

			return retVal;
		}
	}
}
