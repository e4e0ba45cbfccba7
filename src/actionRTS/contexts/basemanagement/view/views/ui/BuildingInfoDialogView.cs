/// This handles the selected building's info dialog.
/// This class incorporates MVC together with signals to facilitate View to Controller and vice versa
/// communication, Between the various view/controller of the game.

using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.localization.utils;
using com.elroria.actionRTS.localization.view.views;
using Core.Localization;
using log4net;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using com.elroria.actionRTS.ui.view.views;

namespace com.elroria.actionRTS.contexts.basemanagement.view.views.ui
{
	/// <summary>
	/// Dialog for one selected building. SetCallbacks wires the back and cancel buttons, and
	/// SetProperties fills the icon, localized title, description and stats. The static Instance
	/// points at the dialog last awakened and is cleared on destroy.
	/// </summary>
	public class BuildingInfoDialogView : DialogScreenView {

		[SerializeField]
		protected Image Icon;

		[SerializeField]
		protected TextLocalizer Title;

		[SerializeField]
		protected TextLocalizer Description;

		[SerializeField]
		protected Button BackButton;

		[SerializeField]
		protected Button CancelButton;

		[SerializeField]
		protected StatsView Stats;

		public ServerEntityKey ItemId { get; private set; }
		public int BuildingLevelId { get; set; }
		public int SlotId { get; set; }

        /// <summary>
        /// Stays null until the asset provider callback requested in Awake runs, and until then
        /// SetProperties leaves the icon sprite unchanged.
        /// </summary>
        private ImagesConfiguration imagesConfiguration = null;

		public static BuildingInfoDialogView Instance { get; private set; }

		protected override void Awake()
        {
			base.Awake ();
            com.elroria.assetbundle.assetprovider.AssetProvider.Instance.GetAsset("ImagesConfiguration", (ImagesConfiguration config) =>
            {
                imagesConfiguration = config;
            });
			Instance = this;
		}

		protected override void OnDestroy()
        {
			base.OnDestroy ();
			Instance = null;
		}

		/// <summary>
		/// Listeners are added rather than replaced, so each call stacks another listener on both
		/// buttons.
		/// </summary>
		public void SetCallbacks(UnityAction onBack, UnityAction onCancel)
        {
			BackButton.onClick.AddListener (onBack);
			CancelButton.onClick.AddListener (onCancel);
		}

		public void SetProperties(BuildingInfoDialogPropertiesVO properties)
        {
			ItemId = properties.ItemId;
			BuildingLevelId = properties.BuildingLevelId;
			SlotId = properties.SlotId;
            
            if(imagesConfiguration)
            {
                Icon.sprite = imagesConfiguration.BuildingSprites.GetSprite(properties.BuildingAssetName);
            }
            
			Title.Replacements = properties.Title.Replacements;
			Title.Text = properties.Title.TextId;
			// The title comes ready from the VO with its replacements, while the description text
			// id is derived from the building name through LocalizeUtil.
			Description.Text = LocalizeUtil.GetBuildingDescriptionTextId(properties.BuildingName);
			Stats.Init(properties.Stats);
		}
	}
}
