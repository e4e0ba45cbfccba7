/*
 * Fills the confirmation dialog for building or upgrading an item from a properties VO, and passes
 * button presses on to callbacks. Awake asks the asset provider for the images configuration
 * through a callback, publishes this view as the static Instance and subscribes to the
 * instant-build button's Click. OnDestroy undoes the Instance and the subscription. SetCallbacks
 * wires the back, cancel and build buttons. SetProperties stores the item's identifiers, picks
 * upgrade or construction text IDs and switches warning, timer and build-button state on CanBuild,
 * while instant-build clicks leave through the InstantBuild event.
 */
using System;
using com.elroria.assetbundle.assetprovider;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.localization.utils;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.basemanagement.view.views.ui
{
    public class ConstructionConfirmationDialogView : DialogScreenView
    {
        [SerializeField]
        protected Image Icon;

        [SerializeField]
        protected TextLocalizer Title;

        [SerializeField]
        protected TextLocalizer Description;

        [SerializeField]
        protected Button BackButton;

        [SerializeField]
        protected GameObject Timer;

        [SerializeField]
        protected DurationLocalizer TimerValue;

        [SerializeField]
        protected Button CancelButton;

        [SerializeField]
        protected CanvasGroup BuildCanvasGroup;

        /// <summary>
        /// Alpha given to BuildCanvasGroup when CanBuild is false; when building is possible the
        /// group is set to 1.
        /// </summary>
        [SerializeField]
        [Range(0.0f, 1.0f)]
        protected float BuildInactiveAlpha;

        [SerializeField]
        protected TextLocalizer BuildWarning;

        [SerializeField]
        public Button BuildButton;

        [SerializeField]
        public ButtonWithCostView InstantBuildButton;

        [SerializeField]
        protected StatsView Stats;

        [SerializeField]
        protected CostsView Costs;

        /// <summary>
        /// Assigned only once the asset provider's callback has run; until then SetProperties
        /// leaves Icon's sprite as it was.
        /// </summary>
        private ImagesConfiguration imagesConfiguration;

        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so with two dialogs alive it points at the one
        /// that woke last, and destroying either of them sets it to null.
        /// </summary>
        public static ConstructionConfirmationDialogView Instance { get; private set; }

        public ServerEntityKey ItemId { get; private set; }

        public bool IsUpgrade { get; private set; }

        public int BuildingLevelId { get; set; }

        public int SlotId { get; set; }

        /// <summary>
        /// Raised by OnInstantBuild whenever InstantBuildButton fires Click.
        /// </summary>
        public event Action InstantBuild;

        protected override void Awake()
        {
            base.Awake();

            AssetProvider.Instance.GetAsset<ImagesConfiguration>(
              "ImagesConfiguration",
              delegate (ImagesConfiguration config) {
                  imagesConfiguration = config;
              });


            Instance = this;

            InstantBuildButton.Click += OnInstantBuild;
        }
    
            
        protected override void OnDestroy()
        {
            base.OnDestroy();
            Instance = null;

            InstantBuildButton.Click -= OnInstantBuild;
        }

        /// <summary>
        /// Listeners are added, not replaced: calling this twice makes each button invoke its
        /// handler twice, and this class never removes them.
        /// </summary>
        public void SetCallbacks(UnityAction onBack, UnityAction onCancel, UnityAction onBuild)
        {
            BackButton.onClick.AddListener(onBack);
            CancelButton.onClick.AddListener(onCancel);
            BuildButton.onClick.AddListener(onBuild);
        }

        public void SetProperties(ConstructionConfirmationDialogPropertiesVO properties)
        {
            ItemId = properties.ItemId;
            IsUpgrade = properties.IsUpgrade;
            BuildingLevelId = properties.BuildingLevelId;
            SlotId = properties.SlotId;

            // Unity's bool conversion is false for a missing or destroyed configuration, in which
            // case the icon is skipped.
            if (imagesConfiguration)
            {
                Icon.sprite = imagesConfiguration.BuildingSprites.GetSprite(properties.BuildingAssetName);
            }

            // Title and Description get text IDs built from the building name, which the
            // localizers then resolve.
            Title.Text = LocalizeUtil.GetBuildingNameTextId(properties.BuildingName);

            Description.Text = LocalizeUtil.GetBuildingDescriptionTextId(properties.BuildingName);

            // Each label is the first TextLocalizer found under the button; the IDs differ only by
            // upgrade versus construction wording.
            if (properties.IsUpgrade)
            {
                BuildButton.GetComponentInChildren<TextLocalizer>().Text = "upgradeConfirmation_dialog_button_upgrade";

                InstantBuildButton.GetComponentInChildren<TextLocalizer>().Text
                    = "upgradeConfirmation_dialog_button_instantUpgrade";
            }
            else
            {
                BuildButton.GetComponentInChildren<TextLocalizer>().Text
                    = "constructionConfirmation_dialog_button_build";

                InstantBuildButton.GetComponentInChildren<TextLocalizer>().Text
                    = "constructionConfirmation_dialog_button_instantBuild";
            }

            // The warning VO is loaded only when building is blocked; when CanBuild is true the
            // warning object is just hidden and keeps whatever content it had.
            if (!properties.CanBuild)
            {
                BuildWarning.LoadFromVO(properties.Warning);
            }

            BuildWarning.gameObject.SetActive(!properties.CanBuild);

            // The duration is written every time, but the timer object is shown only when CanBuild
            // is true, the opposite of the warning's visibility.
            TimerValue.Time = properties.BuildingTime;

            Timer.SetActive(properties.CanBuild);

            // Cost and affordability of the instant option are updated whether or not regular
            // building is allowed.
            InstantBuildButton.SetCost(properties.InstantBuildCost);
            InstantBuildButton.UpdateHasEnoughResources(properties.HasEnoughHardCurrencyForInstantBuild);

            // Example: with BuildInactiveAlpha 0.4 and CanBuild false, the group fades to 0.4 and
            // stops taking input; with CanBuild true it is fully opaque and interactable.
            BuildCanvasGroup.alpha = properties.CanBuild ? 1.0f : BuildInactiveAlpha;

            BuildCanvasGroup.interactable = properties.CanBuild;

            Stats.Init(properties.Stats);
            // Popover help texts on stats and costs switch between upgrade and construction IDs on
            // the same IsUpgrade flag as the button labels.
            Stats.PopoverTrigger.SetText(
                properties.IsUpgrade ? "popover_buildingUpgrade_help_attributes" : "popover_buildingConstruction_help_attributes");

            Costs.Init(properties.Costs);
            Costs.PopoverTrigger.SetText(
                properties.IsUpgrade ? "popover_buildingUpgrade_help_costs" : "popover_buildingConstruction_help_costs");
        }

        private void OnInstantBuild()
        {
            // Copying the delegate before the null check keeps an unsubscribe between check and
            // call from causing a null invoke; with no subscribers the click does nothing.
            var handler = InstantBuild;

            if (handler != null)
            {
                handler.Invoke();
            }
        }
    }
}
