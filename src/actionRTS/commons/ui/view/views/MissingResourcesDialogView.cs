/*
 * A dialog showing which of fuel, steel and titanium are short and by how much, with an option to
 * cover the gap with hard currency. InitDialog fills the view from a properties object plus a cost
 * computed by the caller. SetCallbacks wires the back, help, cancel and hard currency buttons to
 * caller actions.
 */
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class MissingResourcesDialogView : DialogScreenView
    {
        public NumberLocalizer TxtFuelAmount;
        public NumberLocalizer TxtSteelAmount;
        public NumberLocalizer TxtTitaniumAmount;

        public GameObject FuelContainer;
        public GameObject SteelContainer;
        public GameObject TitaniumContainer;

        public Button BtnBack;
        public Button BtnHelp;
        public Button BtnCancel;

        public ButtonWithCostView HardCurrencyButton;

        public void InitDialog(MissingResourcesDialogPropertiesVO dialogPropertiesVo, long totalHardCurrencyCost, bool hasEnoughHardCurrency)
        {
            // Each resource row is shown only when its missing flag is set. The amounts are
            // written for all three rows, even the hidden ones.
            FuelContainer.SetActive(dialogPropertiesVo.IsFuelMissing);
            SteelContainer.SetActive(dialogPropertiesVo.IsSteelMissing);
            TitaniumContainer.SetActive( dialogPropertiesVo.IsTitaniumMissing );
            TxtFuelAmount.Value = dialogPropertiesVo.MissingFuelAmount;
            TxtSteelAmount.Value = dialogPropertiesVo.MissingSteelAmount;
            TxtTitaniumAmount.Value = dialogPropertiesVo.MissingTitaniumAmount;

            // The cost and whether the player can afford it come from the caller; this view
            // neither computes nor checks them.
            HardCurrencyButton.SetCost(totalHardCurrencyCost);
            HardCurrencyButton.UpdateHasEnoughResources(hasEnoughHardCurrency);
        }

        public void SetCallbacks(UnityAction onBack, UnityAction onHelp, UnityAction onCancel, UnityAction onBuyForHardCurrency)
        {
            BtnHelp.onClick.AddListener(onHelp);
            BtnBack.onClick.AddListener(onBack);
            BtnCancel.onClick.AddListener(onCancel);
            // The clickable Button is looked up on the same object as the cost view, so that
            // object must carry a Button component.
            HardCurrencyButton.GetComponent<Button>().onClick.AddListener(onBuyForHardCurrency);
        }
    }
}
