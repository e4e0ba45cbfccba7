/*
 * Maps a blocker XML element's attributes onto properties through XmlSerializer.
 */
namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
  using com.elroria.actionRTS.entities.xml.vos;
  using System;
  using System.Xml.Serialization;
  
  public class BlockerItemXmlNodeVO : ItemXmlNodeVO, IBlockerItemNodeVO
  {

    /// <summary>
    /// XmlSerializer runs this constructor and then sets only the attributes that are present. A
    /// blocker element without blocksShots still has BlocksShots true, and one without columns gets
    /// 1. Absent fixedHeightLevel or variations stay 0, and Type or AssetName stay null.
    /// </summary>
    public BlockerItemXmlNodeVO()
    {
      Columns = 1;
      Rows = 1;
      Height = 1;
      BlocksShots = true;
    }

    [XmlAttribute("type")]
    public string Type { get; set; }
    [XmlAttribute("assetName")]
    public string AssetName { get; set; }
    [XmlAttribute("fixedHeightLevel")]
    public int FixedHeightLevel { get; set; }
    [XmlAttribute("columns")]
    public int Columns { get; set; }
    [XmlAttribute("rows")]
    public int Rows { get; set; }
    [XmlAttribute("height")]
    public int Height { get; set; }
    [XmlAttribute("blocksShots")]
    public bool BlocksShots { get; set; }
    [XmlAttribute("variations")]
    public int Variations { get; set; }
  }
  
}
