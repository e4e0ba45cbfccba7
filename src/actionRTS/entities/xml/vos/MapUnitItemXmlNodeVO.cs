/*
 * A unit placed on the map; it carries only the position and ids inherited from MapItemXmlNodeVO.
 */
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.maps;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class MapUnitItemXmlNodeVO : MapItemXmlNodeVO, IMapUnitItemNodeVO
    {
    }
}
