/*
 * Base item node read from the id and name attributes; BuffXmlNodeVO extends it.
 */
using System.Xml.Serialization;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class ItemXmlNodeVO : IItemNodeVO
    {
        [XmlAttribute("id")] public int Id { get; set; }
        [XmlAttribute("name")] public string Name { get; set; }

        /// <summary>
        /// For example, Id 5 and Name Tower give "Id: 5, Name: Tower".
        /// </summary>
        public override string ToString()
        {
            return "Id: " + Id + ", Name: " + Name;
        }
    }
}
