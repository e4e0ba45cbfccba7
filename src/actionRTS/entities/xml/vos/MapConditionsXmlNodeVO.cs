/*
 * Holds a map's win and lose condition lists and its stars list. Each is read from a wrapper
 * element (win, lose or stars) containing condition or star children.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.xml.vos;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class MapConditionsXmlNodeVO : IMapConditionsNodeVO
    {
        [XmlArray("win"), XmlArrayItem("condition")]
        public List<ConditionXmlNodeVO> conditionWinVOs = new List<ConditionXmlNodeVO>();
        [XmlArray("lose"), XmlArrayItem("condition")]
        public List<ConditionXmlNodeVO> conditionLoseVOs = new List<ConditionXmlNodeVO>();
        [XmlArray("stars"), XmlArrayItem("star")] 
        public List<StarXmlNodeVO> starsVO = new List<StarXmlNodeVO>();

        /// <summary>
        /// Wins, Loses and Stars each cast their backing list into a new interface list on every
        /// call, so callers get a copy, which is empty when the wrapper element is missing.
        /// </summary>
        [XmlIgnore] 
        public List<IConditionNodeVO> Wins
        {
            get { return conditionWinVOs.Cast<IConditionNodeVO>().ToList(); }
        }
        
        [XmlIgnore] 
        public List<IConditionNodeVO> Loses
        {
            get { return conditionLoseVOs.Cast<IConditionNodeVO>().ToList(); }
        }
        
        [XmlIgnore] 
        public List<IStarNodeVO> Stars
        {
            get { return starsVO.Cast<IStarNodeVO>().ToList(); }
        }
    }
}
