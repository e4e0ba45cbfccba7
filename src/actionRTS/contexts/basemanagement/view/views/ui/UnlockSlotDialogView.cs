/*
 * Fills the dialog for unlocking a slot, either with steel and fuel or with hard currency, and
 * lists one BuildingInfoView for each entry in the properties. SetCallbacks wires the four
 * buttons. SetProperties switches the description and the resource button's availability on
 * IsHardCurrencyOnly, and colours each cost by whether the player can afford it. It then throws
 * away the previous building views and builds new ones from the hidden template.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.basemanagement.view.views.ui
{
    public class UnlockSlotDialogView : DialogScreenView
    {
        [SerializeField]
        protected TextLocalizer ResourcesWarning;

        [SerializeField]
        protected TextLocalizer Description;

        [SerializeField]
        protected NumberLocalizer ResourcesSteelValue;

        [SerializeField]
        protected NumberLocalizer ResourcesFuelValue;

        [SerializeField]
        protected Button ResourcesUnlockButton;

        [SerializeField]
        protected Button BackButton;

        [SerializeField]
        protected Button HelpButton;

        [SerializeField]
        protected ButtonWithCostView HardCurrencyUnlockButton;

        [SerializeField]
        protected Transform ContainerContent;

        /// <summary>
        /// Hidden in Awake; AddBuildingInfoView activates each copy.
        /// </summary>
        [SerializeField]
        protected BuildingInfoView BuildingInfoTemplate;

        /// <summary>
        /// Alpha of the resource unlock button when only hard currency can be used; otherwise 1.
        /// </summary>
        [Range(0.0f, 1.0f)]
        [SerializeField]
        protected float ResourcesInactiveAlpha;

        /// <summary>
        /// Used for the steel or fuel amount the player cannot afford; affordable amounts are
        /// white.
        /// </summary>
        [SerializeField]
        protected Color MissingResourcesColor;

        /// <summary>
        /// Holds the views from the last SetProperties call, destroyed and cleared at the start of
        /// the next one.
        /// </summary>
        private readonly List<BuildingInfoView> buildingInfoViews = new List<BuildingInfoView>();

        protected override void Awake()
        {
            base.Awake();

            BuildingInfoTemplate.gameObject.SetActive(false);
        }

        /// <summary>
        /// Listeners accumulate on repeat calls; the hard-currency button's Button must be on the
        /// same object as its ButtonWithCostView.
        /// </summary>
        public void SetCallbacks(UnityAction onBack, UnityAction onHelp, UnityAction onResourcesUnlock, UnityAction onHardCurrencyUnlock)
        {
            BackButton.onClick.AddListener(onBack);
            HelpButton.onClick.AddListener(onHelp);
            ResourcesUnlockButton.onClick.AddListener(onResourcesUnlock);
            HardCurrencyUnlockButton.GetComponent<Button>().onClick.AddListener(onHardCurrencyUnlock);
        }

        public void SetProperties(UnlockSlotDialogPropertiesVO properties)
        {
            // In hard-currency-only mode the description names the required player level by
            // replacing the {PLAYERLEVEL} token.
            if (properties.IsHardCurrencyOnly)
            {
                Description.Text = "unlockSlot_dialog_text_infoLevel";
                Description.AddReplacement("{PLAYERLEVEL}", properties.RequiredPlayerLevel.ToString());
            }
            else
            {
                Description.Text = "unlockSlot_dialog_text_infoFunction";
            }

            // The resource unlock button needs a CanvasGroup; in hard-currency-only mode it is
            // dimmed and stops taking clicks.
            var cg = ResourcesUnlockButton.GetComponent<CanvasGroup>();

            cg.interactable = !properties.IsHardCurrencyOnly;
            cg.alpha = properties.IsHardCurrencyOnly ? ResourcesInactiveAlpha : 1.0f;

            // The warning is shown only in hard-currency-only mode, but its text and level are
            // written on every call.
            ResourcesWarning.gameObject.SetActive(properties.IsHardCurrencyOnly);
            ResourcesWarning.Text = "generic_information_levelRequirement";
            ResourcesWarning.AddReplacement("{PLAYERLEVEL}", properties.RequiredPlayerLevel.ToString());

            ResourcesSteelValue.Value = properties.SteelCost;
            ResourcesFuelValue.Value = properties.FuelCost;

            HardCurrencyUnlockButton.SetCost(properties.HardCurrencyCost);

            ResourcesSteelValue.TextObject.color = properties.PlayerHasEnoughSteel ? Color.white : MissingResourcesColor;
            ResourcesFuelValue.TextObject.color = properties.PlayerHasEnoughFuel ? Color.white : MissingResourcesColor;
            HardCurrencyUnlockButton.UpdateHasEnoughResources(properties.PlayerHasEnoughHardCurrency);

            // Clearing first keeps repeated SetProperties calls from piling up building views; an
            // empty Buildings list leaves the container empty.
            ClearBuildingInfoViews();

            for (var index = 0; index < properties.Buildings.Count; index++)
            {
                var unlockBuildingPropertiesVO = properties.Buildings[index];
                AddBuildingInfoView(unlockBuildingPropertiesVO);
            }
        }

        private void AddBuildingInfoView(BuildingInfoPropertiesVO buildingInfo)
        {
            var infoView = Instantiate(BuildingInfoTemplate);

            if (infoView != null)
            {
                infoView.transform.SetParent(ContainerContent, false);
                infoView.gameObject.SetActive(true);

                infoView.Init(buildingInfo);
                buildingInfoViews.Add(infoView);
            }
        }

        private void ClearBuildingInfoViews()
        {
            // Entries destroyed elsewhere are skipped, and the list is emptied either way.
            for (var i = 0; i < buildingInfoViews.Count; i++)
            {
                if (buildingInfoViews[i] != null)
                {
                    Destroy(buildingInfoViews[i].gameObject);
                }
            }

            buildingInfoViews.Clear();
        }
    }
}
