using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.vos
{
    /// <summary>
    /// Screen properties for the unit XP reward, with the total XP gained and the per-unit gains.
    /// </summary>
    public class UnitXPRewardPropertiesVO : IScreenPropertiesVO
    {
        public int PackageRewardId { get; set;  }

        /// <summary>
        /// Total experience either the squad or the entire player roster gained.
        /// </summary>
        public long UnitXP { get; set; }

        public List<UnitInfoGainedXpVO> Units { get; set; }
    }
}
