/*
 * Unit info with a level id, a level-cap flag and the total XP gained.
 */
namespace com.elroria.actionRTS.commons.ui.vos
{
    public class UnitInfoGainedXpVO : UnitInfoVOBase
    {
        public int UnitLevelId { get; set; }

        public bool UnitLevelCapReached { get; set; }

        public long UnitTotalGainedXp { get; set; }
    }
}
