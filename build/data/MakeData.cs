#:project ../../Game.csproj
#:property Nullable=disable
#:property PublishAot=false
// Makes the shipped asset bundles from the authored XML, as Unity's editor import step did: the balancing
// (data/Resources/Items.xml, Inventories.xml) and the maps (data/maps/<bundle>/actmapN.xml, actdefenseN.xml) are
// read with the game's XML VOs and turned into its ScriptableObjects by their own copy constructors; each asset is
// stored as JSON of its serialized fields (JsonUtility, "$type" naming the class) in a bundle ZIP under
// data/fileserver/loader/android. Then the asset index (AssetDatabase: "bundle-asset,asset|...") is rebuilt from
// the bundles' contents, and the version of every changed file in version.json is raised so cached copies are
// replaced. Run from the repository root: dotnet run --file build/data/MakeData.cs (--file: the root holds Game.csproj)
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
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

WriteBundle("commons_balancing", new Dictionary<string, ScriptableObject> {
    ["Items"] = new ItemsVO(Read<ItemsXmlVO>(Path.Combine(data, "Resources", "Items.xml"))),
    ["Inventories"] = new InventoriesVO(Read<InventoriesXmlVO>(Path.Combine(data, "Resources", "Inventories.xml")).Inventories),
});
foreach (string folder in Directory.GetDirectories(Path.Combine(data, "maps")).OrderBy(f => f, StringComparer.Ordinal))
    WriteBundle(Path.GetFileName(folder), Directory.GetFiles(folder, "*.xml").ToDictionary(f => Path.GetFileNameWithoutExtension(f), f =>
        Path.GetFileName(f).StartsWith("actdefense") ? (ScriptableObject)new DefenseMapVO(Read<DefenseMapXmlVO>(f)) : new MapVO(Read<MapXmlVO>(f))));

// The index lists every bundle that holds assets, by name, with its assets' names without extension.
IEnumerable<string> index = Directory.GetFiles(bundles).Select(Path.GetFileName).Where(b => b != "AssetDatabase" && b != "android")
    .OrderBy(b => b, StringComparer.Ordinal).Select(b => (b, names: EntryNames(Path.Combine(bundles, b))))
    .Where(x => x.names.Count > 0).Select(x => x.b + "-" + string.Join(",", x.names));
Write(Path.Combine(bundles, "AssetDatabase"), Encoding.UTF8.GetBytes(string.Join("|", index)));

string versionFile = Directory.GetFiles(Path.Combine(data, "fileserver", "games-config-preClient"), "version.json", SearchOption.AllDirectories).Single();
string versions = File.ReadAllText(versionFile);
foreach (string name in changed)
    versions = Regex.Replace(versions, "(\"" + Regex.Escape(name) + "\":\\s*\\{[^\\n]*?\"Version\":\\s*\")(\\d+)\"", m => m.Groups[1].Value + (int.Parse(m.Groups[2].Value) + 1) + "\"");
File.WriteAllText(versionFile, versions);
Console.WriteLine(changed.Count == 0 ? "data unchanged" : "changed: " + string.Join(", ", changed));
return 0;

static T Read<T>(string file) {
    using (FileStream s = File.OpenRead(file)) return (T)new XmlSerializer(typeof(T)).Deserialize(s);
}

void WriteBundle(string bundle, Dictionary<string, ScriptableObject> assets) {
    MemoryStream zipBytes = new MemoryStream();
    using (ZipArchive zip = new ZipArchive(zipBytes, ZipArchiveMode.Create, true))
        foreach (KeyValuePair<string, ScriptableObject> asset in assets.OrderBy(a => a.Key, StringComparer.Ordinal)) {
            JObject json = JObject.Parse(JsonUtility.ToJson(asset.Value));
            json.AddFirst(new JProperty("$type", asset.Value.GetType().FullName));
            ZipArchiveEntry entry = zip.CreateEntry(asset.Key + ".json", CompressionLevel.Optimal);
            entry.LastWriteTime = new DateTimeOffset(2020, 1, 1, 0, 0, 0, TimeSpan.Zero);
            using (StreamWriter w = new StreamWriter(entry.Open(), new UTF8Encoding(false))) w.Write(json.ToString());
        }
    Write(Path.Combine(bundles, bundle), zipBytes.ToArray());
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
