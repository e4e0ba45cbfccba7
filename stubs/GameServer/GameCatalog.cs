// Stand-in for the game server's balancing data: the server side of the same Items.xml and
// Inventories.xml the client loads (data/Resources). The game server stand-in reads costs, build
// and repair times, levels, rewards, slots, quests and saga levels from here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Stubs.GameServer
{
    /// <summary>
    /// Balancing items by id (the XML elements themselves), and which entity kind's inventory
    /// holds each property ("player", "playerBase", "unit", "itemStorage", "alliance").
    /// </summary>
    public class GameCatalog
    {
        private readonly Dictionary<int, XElement> items = new Dictionary<int, XElement>();
        private readonly Dictionary<int, string> holder = new Dictionary<int, string>();
        private readonly Dictionary<string, List<int>> inventoryProperties = new Dictionary<string, List<int>>();
        private readonly Dictionary<int, List<XElement>> defenseSlots = new Dictionary<int, List<XElement>>();
        private readonly Dictionary<int, XElement> battleMaps = new Dictionary<int, XElement>();

        public string Version { get; private set; }

        /// <summary>
        /// Loads Items.xml and, if present, Inventories.xml from the folder. A missing folder gives
        /// an empty catalog (every id unknown).
        /// </summary>
        public static GameCatalog Load(string resourcesFolder)
        {
            GameCatalog catalog = new GameCatalog();
            string itemsFile = resourcesFolder == null ? null : Path.Combine(resourcesFolder, "Items.xml");
            if (itemsFile != null && File.Exists(itemsFile))
            {
                XElement root = XElement.Load(itemsFile);
                XElement version = root.Element("versionInfo")?.Element("version");
                catalog.Version = version?.Attribute("value")?.Value;
                foreach (XElement group in root.Elements())
                    foreach (XElement item in group.Elements())
                    {
                        int id = Int(item, "id");
                        if (id > 0) catalog.items[id] = item;
                    }
            }
            string inventoriesFile = resourcesFolder == null ? null : Path.Combine(resourcesFolder, "Inventories.xml");
            if (inventoriesFile != null && File.Exists(inventoriesFile))
            {
                foreach (XElement inventory in XElement.Load(inventoriesFile).Descendants("inventory"))
                {
                    string name = (string)inventory.Attribute("name");
                    List<int> props = new List<int>();
                    foreach (XElement category in inventory.Elements("category"))
                    {
                        int id = Int(category, "propertyId");
                        props.Add(id);
                        if (!catalog.holder.ContainsKey(id)) catalog.holder[id] = name;
                    }
                    catalog.inventoryProperties[name] = props;
                }
            }
            // The PvP defense layouts (data/maps/<bundle>/actdefenseN.xml beside Resources): their slots by map id; the
            // saga maps (actmapN.xml): their buildings, objects and star conditions by map id.
            string maps = resourcesFolder == null ? null : Path.Combine(resourcesFolder, "..", "maps");
            if (maps != null && Directory.Exists(maps))
            {
                foreach (string file in Directory.GetFiles(maps, "actdefense*.xml", SearchOption.AllDirectories))
                {
                    XElement map = XElement.Load(file);
                    catalog.defenseSlots[Int(map, "id")] = map.Descendants("defenseslot").ToList();
                }
                foreach (string file in Directory.GetFiles(maps, "actmap*.xml", SearchOption.AllDirectories))
                {
                    XElement map = XElement.Load(file);
                    catalog.battleMaps[Int(map, "id")] = map;
                }
            }
            return catalog;
        }

        /// <summary>A saga battle map by its id; null for an unknown one.</summary>
        public XElement BattleMap(int mapId)
        {
            XElement map;
            return battleMaps.TryGetValue(mapId, out map) ? map : null;
        }

        /// <summary>The slots of a PvP defense layout (mapObjectId, slot type xmlId, row, col, rot, priority,
        /// autoDefenseXmlId); none for an unknown map.</summary>
        public List<XElement> DefenseSlots(int mapId)
        {
            List<XElement> slots;
            return defenseSlots.TryGetValue(mapId, out slots) ? slots : new List<XElement>();
        }

        /// <summary>
        /// The folder data/Resources of the checkout, found by going up from the program's folder
        /// and then from the working folder; null if there is none.
        /// </summary>
        public static string FindResourcesFolder()
        {
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string candidate = Path.Combine(dir.FullName, "data", "Resources");
                    if (File.Exists(Path.Combine(candidate, "Items.xml"))) return candidate;
                }
            return null;
        }

        public XElement Get(int id)
        {
            XElement item;
            return items.TryGetValue(id, out item) ? item : null;
        }

        public IEnumerable<XElement> All(string elementName)
        {
            return items.Values.Where(e => e.Name.LocalName == elementName).OrderBy(e => Int(e, "id"));
        }

        /// <summary>The inventory kind that holds the property, or null.</summary>
        public string HolderOf(int propertyId)
        {
            string name;
            return holder.TryGetValue(propertyId, out name) ? name : null;
        }

        public List<int> PropertiesOf(string inventoryName)
        {
            List<int> props;
            return inventoryProperties.TryGetValue(inventoryName, out props) ? props : new List<int>();
        }

        public double DefaultValue(int propertyId)
        {
            XElement p = Get(propertyId);
            return p == null ? 0 : Num(p, "defaultValue");
        }

        public double Constant(int propertyId, double fallback)
        {
            XElement p = Get(propertyId);
            return p == null || p.Attribute("defaultValue") == null ? fallback : Num(p, "defaultValue");
        }

        /// <summary>Hard currency one unit of the resource costs (attribute hardCurrencyExchangeRate, else 0).</summary>
        public double ExchangeRate(int propertyId)
        {
            XElement p = Get(propertyId);
            return p == null ? 0 : Num(p, "hardCurrencyExchangeRate");
        }

        /// <summary>Costs of the item of the given type ("build", "repair", "spawn", "unlock", "buy").</summary>
        public List<KeyValuePair<int, double>> Costs(int itemId, string type)
        {
            XElement item = Get(itemId);
            if (item == null) return new List<KeyValuePair<int, double>>();
            return item.Elements("cost").Where(c => (string)c.Attribute("type") == type)
                .Select(c => new KeyValuePair<int, double>(Int(c, "xmlId"), Num(c, "value"))).ToList();
        }

        /// <summary>Rewards of the item, optionally only those of one type.</summary>
        public List<KeyValuePair<int, double>> Rewards(XElement item, string type = null)
        {
            if (item == null) return new List<KeyValuePair<int, double>>();
            return item.Elements("reward").Where(r => type == null || (string)r.Attribute("type") == type)
                .Select(r => new KeyValuePair<int, double>(Int(r, "xmlId"), Num(r, "value"))).ToList();
        }

        /// <summary>The level of the same building (or unit) one higher, or null.</summary>
        public XElement NextLevel(int levelId)
        {
            XElement level = Get(levelId);
            if (level == null) return null;
            string parentAttr = level.Name.LocalName == "unitlevel" ? "unitId" : "buildingId";
            int parent = Int(level, parentAttr);
            int number = Int(level, "level") + 1;
            return items.Values.FirstOrDefault(e => e.Name == level.Name && Int(e, parentAttr) == parent && Int(e, "level") == number);
        }

        public XElement FirstLevelOfBuilding(int buildingId)
        {
            return All("buildinglevel").Where(e => Int(e, "buildingId") == buildingId).OrderBy(e => Int(e, "level")).FirstOrDefault();
        }

        /// <summary>The highest unit level of the unit whose required xp is reached (else the first).</summary>
        public XElement UnitLevelForXp(int unitId, double xp)
        {
            List<XElement> levels = All("unitlevel").Where(e => Int(e, "unitId") == unitId).OrderBy(e => Int(e, "level")).ToList();
            XElement best = levels.FirstOrDefault();
            foreach (XElement level in levels)
                if (Num(level, "requiredXp") <= xp) best = level;
            return best;
        }

        /// <summary>The player level number reached with this xp (1 when there is no level list).</summary>
        public int PlayerLevelForXp(double xp)
        {
            int result = 1;
            foreach (XElement level in All("playerlevel"))
                if (Num(level, "requiredXp") <= xp) result = Math.Max(result, Int(level, "level"));
            return result;
        }

        public XElement PlayerLevel(int number)
        {
            return All("playerlevel").FirstOrDefault(e => Int(e, "level") == number);
        }

        /// <summary>Level number of a playerlevel id (0 for none, so no requirement).</summary>
        public int LevelNumber(int playerLevelId)
        {
            XElement level = Get(playerLevelId);
            return level == null ? 0 : Int(level, "level");
        }

        public static int Int(XElement e, string attribute)
        {
            return (int)Num(e, attribute);
        }

        public static double Num(XElement e, string attribute)
        {
            XAttribute a = e == null ? null : e.Attribute(attribute);
            double value;
            return a != null && double.TryParse(a.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public static string Str(XElement e, string attribute)
        {
            XAttribute a = e == null ? null : e.Attribute(attribute);
            return a == null ? null : a.Value;
        }

        public static bool Flag(XElement e, string attribute)
        {
            string value = Str(e, attribute);
            return value == "true" || value == "1";
        }
    }
}
