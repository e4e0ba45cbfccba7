/*
 * Item node carrying a mask string plus an integer prefix parsed from it and cached.
 */
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.gameEntity.vos.balancing.masks;
using System;
using System.Xml.Serialization;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class MaskItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IMaskItemNodeVO
    {
        private int maskPrefix;

        [XmlAttribute("mask")]
        public string Mask { get; set; }
        /// <summary>
        /// Parses the text before the first 'X', so "12XX" gives 12. Zero marks "not yet computed",
        /// so a prefix of 0 is re-parsed on every read. Mask must be set before the first read.
        /// </summary>
        public int IDPrefix { get { if (maskPrefix == 0) maskPrefix = Convert.ToInt32(Mask.Split(new[] { 'X' })[0]); return maskPrefix; } }
    }
}
