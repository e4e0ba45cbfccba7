/*
 * Maps an alliance right element for XmlSerializer, adding no members beyond those of
 * ItemXmlNodeVO.
 */
namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
  using com.elroria.actionRTS.entities.xml.vos;
  using System.Xml.Serialization;
  
  public class AlliancerightItemXmlNodeVO : ItemXmlNodeVO, IAlliancerightItemNodeVO
  {

    public AlliancerightItemXmlNodeVO()
    {
    }

  }
  
}
