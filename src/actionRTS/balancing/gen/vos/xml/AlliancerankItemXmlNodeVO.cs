/*
 * Maps an alliance rank element for XmlSerializer. The rank attribute becomes Rank, and each right
 * child element becomes one RightItemXmlNodeVO in _rights.
 */
namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
  using com.elroria.actionRTS.entities.xml.vos;
  using System.Collections.Generic;
  using System.Linq;
  using System.Xml.Serialization;
  
  public class AlliancerankItemXmlNodeVO : ItemXmlNodeVO, IAlliancerankItemNodeVO
  {

    [XmlElement("right")]
    public List<RightItemXmlNodeVO> _rights = new List<RightItemXmlNodeVO>();

    public AlliancerankItemXmlNodeVO()
    {
    }

    [XmlAttribute("rank")]
    public int Rank { get; set; }
    /// <summary>
    /// XmlIgnore keeps the serializer off this interface-typed view, which is rebuilt from _rights
    /// on every read.
    /// </summary>
    [XmlIgnore]
    public List<IRightItemNodeVO> Rights
    {
      get
      {
        return _rights.Cast<IRightItemNodeVO>().ToList();
      }
    }
  }
  
}
