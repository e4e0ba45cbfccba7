/*
 * Holds the screen properties the building info dialog is filled from.
 */
namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos
{
	using System.Collections.Generic;
	using com.elroria.actionRTS.contexts.main.model;
	using Localization = com.elroria.actionRTS.localization.vos.TextLocalizeVO;
	using IScreenPropertiesVO = com.elroria.actionRTS.ui.vos.IScreenPropertiesVO;

	public class BuildingInfoDialogPropertiesVO: IScreenPropertiesVO
	{
		/// <summary>
		/// The ints start at -1, and the localizations and the stats list are created up front, so
		/// a fresh instance has no null text or list; BuildingName, BuildingAssetName and ItemId
		/// keep their defaults.
		/// </summary>
		public BuildingInfoDialogPropertiesVO()
		{
			SlotId = -1;
			BuildingLevelId = -1;
			BuildingLevel = -1;
			Title = new Localization();
			Description = new Localization();
			Warning = new Localization();
			Stats = new List<StatInfoPropertiesVO>();
		}

		public int SlotId { get; set; }

		public int BuildingLevelId { get; set; }

		public int BuildingLevel { get; set; }

		public string BuildingName { get; set; }
        
        public string BuildingAssetName { get; set; }

        public Localization Title { get; set; }

		public Localization Description { get; set; }

		public Localization Warning { get; set; }

		public List<StatInfoPropertiesVO> Stats { get; set; }

		public ServerEntityKey ItemId { get; set; }
	}
}
