/*
 * Data for one unit level-up entry: the UnitEntity, two level numbers and a StatInfoPropertiesVO
 * list. The constructor sets nothing, so Stats and UnitToLevelUp are null until assigned.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;

namespace com.elroria.actionRTS.contexts.main.controller.signals.vo
{
    public class UnitLevelUpEventVO
    {
        public UnitEntity UnitToLevelUp { get; set; }
        public int LastSeenLevelUp { get; set; }
        public int LevelToShow { get; set; }
        public List<StatInfoPropertiesVO> Stats { get; set; }

        public UnitLevelUpEventVO()
        {
        }
    }
}
