/*
 * Fixed GridIndex positions on the tutorial map: the unit spawn tile, two unit destinations and
 * two target towers.
 */
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;

namespace com.elroria.actionRTS.tutorial.constants
{
    public static class TutorialConstants
    {
        public static readonly GridIndex UnitSpawnPointTile = new GridIndex(0, 3);

        public static readonly GridIndex UnitDestinationPoint = new GridIndex(5, 3);

        public static readonly GridIndex TargetTower = new GridIndex(9, 3);

        public static readonly GridIndex SecondUnitDestinationPoint = new GridIndex(11, 1);

        public static readonly GridIndex TargetHeavyTower = new GridIndex(12, 3);
    }
}
