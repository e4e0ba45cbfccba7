#:project ../../Game.csproj
#:property Nullable=disable
#:property PublishAot=false
// Makes the shipped asset bundles from the authored files under data/, as Unity's editor import step did: the balancing
// (data/Resources/Items.xml, Inventories.xml) and the maps (data/maps/<bundle>/actmapN.xml, actdefenseN.xml) are
// read with the game's XML VOs and turned into its ScriptableObjects by their own copy constructors, each stored as
// JSON of its serialized fields (JsonUtility, "$type" naming the class); the language packs (data/loca/<code>.json)
// are written in the game's binary pack format (Core.Localization.BinarySerializer); every other asset is a plain
// text file in data/bundles/<bundle>/ (placeholder prefabs, settings assets, blank sounds), packed as it is. Each
// bundle that version.json names is a ZIP under data/fileserver/loader/android (empty where data/ holds nothing for
// it); the bundle manifest ("android") and the asset index (AssetDatabase: "bundle-asset,asset|...") are rebuilt from
// them, and the version of every changed file in version.json is raised so cached copies are replaced. The bundles
// depend on these files alone. Run from the repository root: dotnet run --file build/data/MakeData.cs
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Core.Localization;
using com.elroria.actionRTS.balancing.gen.vos.serializable;
using com.elroria.actionRTS.balancing.gen.vos.xml;
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.actionRTS.entities.xml.vos;
using Newtonsoft.Json.Linq;
using UnityEngine;

string root = Directory.GetCurrentDirectory();
while (root != null && !Directory.Exists(Path.Combine(root, "data", "fileserver"))) root = Path.GetDirectoryName(root);
if (root == null) { Console.Error.WriteLine("run this inside the repository (no data/fileserver found)"); return 2; }
string data = Path.Combine(root, "data"), bundles = Path.Combine(data, "fileserver", "loader", "android");
List<string> changed = new List<string>();

string versionFile = Directory.GetFiles(Path.Combine(data, "fileserver", "games-config-preClient"), "version.json", SearchOption.AllDirectories).Single();
string versions = File.ReadAllText(versionFile);
List<string> bundleNames = Regex.Matches(versions, "\"([^\"]+)\":\\s*\\{\"Path\":\\s*\"\\{Bundles\\}/").Select(m => m.Groups[1].Value)
    .Where(b => b != "AssetDatabase" && b != "android").OrderBy(b => b, StringComparer.Ordinal).ToList();
Dictionary<string, SortedDictionary<string, byte[]>> contents = bundleNames.ToDictionary(b => b, b => new SortedDictionary<string, byte[]>(StringComparer.Ordinal));

Add("commons_balancing", "Items.json", Json(new ItemsVO(Read<ItemsXmlVO>(Path.Combine(data, "Resources", "Items.xml")))));
Add("commons_balancing", "Inventories.json", Json(new InventoriesVO(Read<InventoriesXmlVO>(Path.Combine(data, "Resources", "Inventories.xml")).Inventories)));
foreach (string folder in Directory.GetDirectories(Path.Combine(data, "maps")))
    foreach (string f in Directory.GetFiles(folder, "*.xml"))
        Add(Path.GetFileName(folder), Path.GetFileNameWithoutExtension(f) + ".json", Json(Path.GetFileName(f).StartsWith("actdefense")
            ? (ScriptableObject)new DefenseMapVO(Read<DefenseMapXmlVO>(f)) : new MapVO(Read<MapXmlVO>(f))));
foreach (string f in Directory.GetFiles(Path.Combine(data, "loca"), "*.json")) {
    JObject pack = JObject.Parse(File.ReadAllText(f));
    Dictionary<string, string> texts = pack["Texts"].ToObject<Dictionary<string, string>>();
    LanguageVersion version = new LanguageVersion((string)pack["Version"], DateTime.Parse((string)pack["DeployTime"], null, System.Globalization.DateTimeStyles.AdjustToUniversal));
    Add("commons_loca", Path.GetFileNameWithoutExtension(f) + ".bytes", BinarySerializer.Serialize((string)pack["Language"], version, texts));
}
foreach (string folder in Directory.GetDirectories(Path.Combine(data, "bundles")))
    foreach (string f in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
        Add(Path.GetFileName(folder), Path.GetRelativePath(folder, f).Replace('\\', '/'), File.ReadAllBytes(f));

foreach (KeyValuePair<string, SortedDictionary<string, byte[]>> bundle in contents) Write(Path.Combine(bundles, bundle.Key), Zip(bundle.Value));
string manifest = "{\n" + string.Join(",\n", bundleNames.Select(b => "  \"" + b + "\": []")) + "\n}";
Write(Path.Combine(bundles, "android"), Zip(new SortedDictionary<string, byte[]> { ["AssetBundleManifest"] = Encoding.UTF8.GetBytes(manifest) }));

// The index lists every bundle that holds assets, by name, with its assets' names without extension.
IEnumerable<string> index = Directory.GetFiles(bundles).Select(Path.GetFileName).Where(b => b != "AssetDatabase" && b != "android")
    .OrderBy(b => b, StringComparer.Ordinal).Select(b => (b, names: EntryNames(Path.Combine(bundles, b))))
    .Where(x => x.names.Count > 0).Select(x => x.b + "-" + string.Join(",", x.names));
Write(Path.Combine(bundles, "AssetDatabase"), Encoding.UTF8.GetBytes(string.Join("|", index)));

foreach (string name in changed)
    versions = Regex.Replace(versions, "(\"" + Regex.Escape(name) + "\":\\s*\\{[^\\n]*?\"Version\":\\s*\")(\\d+)\"", m => m.Groups[1].Value + (int.Parse(m.Groups[2].Value) + 1) + "\"");
File.WriteAllText(versionFile, versions);
Console.WriteLine(changed.Count == 0 ? "data unchanged" : "changed: " + string.Join(", ", changed));
return 0;

static T Read<T>(string file) {
    using (FileStream s = File.OpenRead(file)) return (T)new XmlSerializer(typeof(T)).Deserialize(s);
}

void Add(string bundle, string entry, byte[] bytes) {
    if (!contents.TryGetValue(bundle, out SortedDictionary<string, byte[]> entries)) throw new InvalidDataException("version.json names no bundle " + bundle);
    entries[entry] = bytes;
}

static byte[] Json(ScriptableObject asset) {
    JObject json = JObject.Parse(JsonUtility.ToJson(asset));
    json.AddFirst(new JProperty("$type", asset.GetType().FullName));
    return new UTF8Encoding(false).GetBytes(json.ToString());
}

static byte[] Zip(SortedDictionary<string, byte[]> entries) {
    MemoryStream zipBytes = new MemoryStream();
    using (ZipArchive zip = new ZipArchive(zipBytes, ZipArchiveMode.Create, true))
        foreach (KeyValuePair<string, byte[]> e in entries) {
            ZipArchiveEntry entry = zip.CreateEntry(e.Key, CompressionLevel.Optimal);
            entry.LastWriteTime = new DateTimeOffset(2020, 1, 1, 0, 0, 0, TimeSpan.Zero);
            using (Stream w = entry.Open()) w.Write(e.Value);
        }
    return zipBytes.ToArray();
}

void Write(string file, byte[] bytes) {
    if (File.Exists(file) && File.ReadAllBytes(file).AsSpan().SequenceEqual(bytes)) return;
    File.WriteAllBytes(file, bytes);
    changed.Add(Path.GetFileName(file));
}

static List<string> EntryNames(string bundle) {
    try {
        using (ZipArchive zip = ZipFile.OpenRead(bundle))
            return zip.Entries.Where(e => !e.FullName.EndsWith("/")).Select(e => Path.GetFileNameWithoutExtension(e.Name)).ToList();
    } catch (InvalidDataException) { return new List<string>(); }
}
