/*
 * Holds the conditions of one star node. Each `<condition>` child goes into conditionVOs, and
 * Conditions returns them as a new interface-typed list on each read.
 */
using com.elroria.actionRTS.entities.commons.vos;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class StarXmlNodeVO : IStarNodeVO
    {
        [XmlElement("condition")]
        public List<ConditionXmlNodeVO> conditionVOs = new List<ConditionXmlNodeVO>();

        [XmlIgnore]
        public List<IConditionNodeVO> Conditions { get { return conditionVOs.Cast<IConditionNodeVO>().ToList(); } }
    }
}
