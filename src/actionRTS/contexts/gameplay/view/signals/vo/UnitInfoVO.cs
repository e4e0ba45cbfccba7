/*
 * Per-unit battle result that UnitInfoView.SetProperties turns into icon, level text, XP and
 * health bars; a new instance holds zeros, false and a null asset name.
 */
namespace com.elroria.actionRTS.contexts.gameplay.view.signals.vo
{
	public class UnitInfoVO
	{
		public UnitInfoVO ()
		{

		}

		public int UnitLevelId { get; set; }

		public int UnitLevel { get; set; }

		public bool UnitLevelCapReached { get; set; }

		public int UnitXpBeforeBattle { get; set; }

		public int UnitTotalGainedXp { get; set; }

		public int UnitCurrentLevelRequiredXp { get; set; }

		public int UnitNextLevelRequiredXp { get; set; }

		public int UnitHealth { get; set; }

		public int UnitMaxHealth { get; set; }

		public string UnitAssetName { get; set; }
	}
}
