/*
 * A rating object on the map; it adds no attributes to the inherited map item fields.
 */
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.xml.vos;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class MapRatingObjectItemXmlNodeVO : MapItemXmlNodeVO, IMapRatingObjectItemNodeVO
    {
    }
}
