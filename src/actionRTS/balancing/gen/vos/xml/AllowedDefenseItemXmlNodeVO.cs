/*
 * Maps an allowed-defense XML element, reading its xmlId attribute into XmlId. An element without
 * that attribute leaves XmlId at 0.
 */
namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
  using com.elroria.actionRTS.entities.xml.vos;
  using System.Xml.Serialization;
  
  public class AllowedDefenseItemXmlNodeVO : ItemXmlNodeVO, IAllowedDefenseItemNodeVO
  {

    public AllowedDefenseItemXmlNodeVO()
    {
    }

    [XmlAttribute("xmlId")]
    public int XmlId { get; set; }
  }
  
}
