/*
 * Keeps the version node's child elements unparsed and reads their value attributes by position.
 */
using com.elroria.gameEntity.vos.balancing;
using System.Xml;
using System.Xml.Serialization;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class VersionInfoXmlVO : IVersionInfoVO
    {
        [XmlAnyElement]
        public XmlElement[] version;

        /// <summary>
        /// The first child supplies Version and the second supplies Date, so at least two children
        /// are needed in that order. The setters discard assigned values.
        /// </summary>
        [XmlIgnore]
        public string Version { get { return version[0].GetAttribute("value"); } set { } }
        [XmlIgnore]
        public string Date { get { return version[1].GetAttribute("value"); } set { } }
    }
}
