/*
 * Plain settable holder for one unlock entry: building and level ids, asset and display names,
 * building or defense kind, unlock type and a long amount.
 */
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.balancing.gen.enums;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals.vo
{
	public class PlayerLevelUnlockVO
	{
		/// <summary>
		/// Sets nothing, so ids and Amount read 0 and strings null until assigned.
		/// </summary>
		public PlayerLevelUnlockVO()
		{
		}

	    public int BuildingLevelId { get; set; }
        public int BuildingId { get; set; }
        public string AssetName { get; set; }
		public int Level { get; set; }
        public string Name { get; set; }
        public BuildingType BuildingType { get; set; }
        public DefenseType DefenseType { get; set; }
		public PlayerLevelUnlockType Type { get; set; }
		public long Amount { get; set; }
	}
}
