/*
 * Maps a booster XML element's size, range and entrance-angle attributes onto properties through
 * XmlSerializer.
 */
namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
  using com.elroria.actionRTS.entities.xml.vos;
  using System.Xml.Serialization;
  
  public class BoosterItemXmlNodeVO : ItemXmlNodeVO, IBoosterItemNodeVO
  {

    /// <summary>
    /// These defaults apply when an attribute is missing. A booster element with only columns="2"
    /// reads as 2 columns, 1 row, height 1, a range of 1 by 1 and an entrance angle of 0.
    /// </summary>
    public BoosterItemXmlNodeVO()
    {
      Columns = 1;
      Rows = 1;
      Height = 1;
      RangeBoosterColumn = 1;
      RangeBoosterRow = 1;
      EntranceAngle = 0;
    }

    [XmlAttribute("columns")]
    public int Columns { get; set; }
    [XmlAttribute("rows")]
    public int Rows { get; set; }
    [XmlAttribute("height")]
    public int Height { get; set; }
    [XmlAttribute("rangeBoosterColumn")]
    public int RangeBoosterColumn { get; set; }
    [XmlAttribute("rangeBoosterRow")]
    public int RangeBoosterRow { get; set; }
    [XmlAttribute("entranceAngle")]
    public int EntranceAngle { get; set; }
  }
  
}
