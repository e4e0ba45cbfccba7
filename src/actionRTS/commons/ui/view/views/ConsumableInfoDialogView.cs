/*
 * Shows a dialog for one consumable, and lets the player buy, use, delete or just close it
 * depending on the dialog state in the properties VO. SetProperties is the single entry point. It
 * stores the VO, fills the texts, wires the buttons, builds the optional number picker, places an
 * icon copy of the item and shows its buff as a stat. The picker and item views are created once
 * and reused on later calls. The buy button and the picker callback both divide the picker value
 * by its Interval to get a pack count.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.commons.ui.utils.enums;
using UnityEngine;
using UnityEngine.UI;
using com.elroria.actionRTS.ui.view.views;
using com.elroria.actionRTS.localization.view.views;
using UnityEngine.Events;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using System.Collections.Generic;
using com.elroria.assetbundle.assetprovider;
using com.elroria.assetbundle.fileLoading.delegates;

namespace com.elroria.actionRTS.commons.ui.view.views
{
	public class ConsumableInfoDialogView : DialogScreenView
	{
		[SerializeField]
		protected TextLocalizer Title;
		[SerializeField]
		protected TextLocalizer Description;
		[SerializeField]
		protected NumberLocalizer HardCurrencyCost;
		[SerializeField]
		protected Button BackButton;
		[SerializeField]
		protected Button CancelButton;
		[SerializeField]
		protected Button BuyButton;
		[SerializeField]
		protected Button ConfirmButton;
		[SerializeField]
		protected Button DeleteButton;
		[SerializeField]
		protected Button UseButton;
		[SerializeField]
		protected NumberPickerView NumberPickerTemplate;
		[SerializeField]
		protected ConsumableItemView ItemTemplate;
		[SerializeField]
		protected Transform ItemPlaceholder;
		[SerializeField]
		protected Transform NumberPickerPlaceholder;
		[SerializeField]
		protected StatsView Stats;

		/// <summary>
		/// Set by SetProperties and read later by the button and picker callbacks, so those
		/// callbacks always see the VO from the latest call.
		/// </summary>
		private ConsumableInfoDialogPropertiesVO properties;
		private NumberPickerView numberPicker;
		private ConsumableItemView item;
		/// <summary>
		/// Stays null until the GetAsset callback runs, and is never set when
		/// AssetProvider.Instance is null. InitItemIcon passes whatever is held at that moment to
		/// the item view, which uses it directly.
		/// </summary>
		private IconsConfiguration iconsConfiguration;

		public ConsumableInfoDialogView ()
		{
		}

		protected override void Awake()
		{
			base.Awake();

			if (AssetProvider.Instance != null)
			{
				AssetProvider.Instance.GetAsset<IconsConfiguration>("IconsConfiguration",
					delegate(IconsConfiguration configuration) 
					{
						iconsConfiguration = configuration;
					} 
				);
			}
		}

		public void SetProperties(ConsumableInfoDialogPropertiesVO properties, UnityAction onClose, UnityAction<int, long, int> onBuy, UnityAction<int> onUse, UnityAction onDelete)
		{
			// Must be stored first, because every Init step below reads this field rather than the
			// argument.
			this.properties = properties;
			InitTexts();
			InitButtons(onClose, onBuy, onUse, onDelete);
			InitNumberPicker(properties.NumberPickerVo);
			InitItemIcon();
			// The buff appears as a single percentage stat, built from the item's buff property id
			// and value.
			StatInfoPropertiesVO bonusStat = new StatInfoPropertiesVO()
				{
					IsPercentageValue = true, 
					Id = properties.ItemVo.BuffXmlPropertyId, 
					Value = properties.ItemVo.BuffValue
				};

			Stats.Init(new List<StatInfoPropertiesVO>(){ bonusStat });
		}
		private void InitTexts()
		{
			Title.AddReplacement("{TIER}", properties.ItemVo.ItemTier.ToString());
			// Title's text is filled through the {TIER} and {BOOSTERNAME} placeholders. The
			// booster name is localized here from a lowercased key of the form
			// consumable_<name>_name.
			Title.AddReplacement("{BOOSTERNAME}", Core.Localization.Localize.Text("consumable_" + properties.ItemVo.ConsumableName.ToLower() + "_name"));
			Description.Text = "consumable_" + properties.ItemVo.ConsumableName + "_description";
			// Starts at the single-pack cost; OnNumberPickerValueChanged rescales it when the
			// picker moves.
			HardCurrencyCost.Value = properties.ItemVo.HardCurrencyCost;
		}

		private void InitItemIcon()
		{
			// The item view is instantiated on the first call only and re-initialised in place
			// afterwards.
			if (item == null)
			{
				item = Instantiate(ItemTemplate);
			}
			// Works on the Clone() result, stored back into properties, and clears its portrait
			// callback so the icon inside the dialog has no portrait click action.
			properties.ItemVo = properties.ItemVo.Clone();
			properties.ItemVo.OnPortraitClickCallback = null;
			// BuyItem and InfoOnly show just the icon, and UseOrDeleteItem also shows the owned
			// amount. Any other state keeps the item's own view state.
			switch (properties.DialogState)
			{
				case ConsumableInfoDialogStateEnum.BuyItem:
					properties.ItemVo.ItemViewStateEnum = ConsumableItemViewStateEnum.IconOnly;
					break;
				case ConsumableInfoDialogStateEnum.InfoOnly:
					properties.ItemVo.ItemViewStateEnum = ConsumableItemViewStateEnum.IconOnly;
					break;
				case ConsumableInfoDialogStateEnum.UseOrDeleteItem:
					properties.ItemVo.ItemViewStateEnum = ConsumableItemViewStateEnum.IconAndAmount;
					break;
			}
			item.Init(properties.ItemVo, iconsConfiguration);
			// Passing false keeps the template's local layout under the placeholder rather than
			// its world position.
			item.transform.SetParent(ItemPlaceholder, false);
			item.transform.localScale = Vector3.one;
			item.gameObject.SetActive(true);
		}

		private void InitButtons(UnityAction onClose, UnityAction<int, long, int> onBuy, UnityAction<int> onUse, UnityAction onDelete)
		{
			// Clearing every listener first stops a reused dialog from firing callbacks left by an
			// earlier SetProperties call.
			BackButton.onClick.RemoveAllListeners();
			CancelButton.onClick.RemoveAllListeners();
			BuyButton.onClick.RemoveAllListeners();
			ConfirmButton.onClick.RemoveAllListeners();
			DeleteButton.onClick.RemoveAllListeners();
			UseButton.onClick.RemoveAllListeners();
			BackButton.onClick.AddListener(onClose);
			CancelButton.onClick.AddListener(onClose);

			switch (properties.DialogState)
			{
				case ConsumableInfoDialogStateEnum.BuyItem:
					CancelButton.gameObject.SetActive(true);
					BuyButton.gameObject.SetActive(true);
					ConfirmButton.gameObject.SetActive(false);
					DeleteButton.gameObject.SetActive(false);
					UseButton.gameObject.SetActive(false);
					// Reads numberPicker at click time, so BuyItem needs a NumberPickerVo in this
					// or an earlier call. Example: Value 15 and Interval 5 pass a count of 3,
					// together with the unchanged unit cost.
					BuyButton.onClick.AddListener(delegate {
						onBuy(properties.ItemId, properties.ItemVo.HardCurrencyCost, numberPicker.Value / numberPicker.Interval);
					});
					break;

				case ConsumableInfoDialogStateEnum.InfoOnly:
					ConfirmButton.gameObject.SetActive(true);
					CancelButton.gameObject.SetActive(false);
					BuyButton.gameObject.SetActive(false);
					DeleteButton.gameObject.SetActive(false);
					UseButton.gameObject.SetActive(false);
					ConfirmButton.onClick.AddListener(onClose);
					// In info mode the confirm button only closes, so its label is switched to the
					// generic back text.
					ConfirmButton.GetComponentInChildren<TextLocalizer>().Text = "generic_button_back";
					break;

				case ConsumableInfoDialogStateEnum.UseOrDeleteItem:
					CancelButton.gameObject.SetActive(false);
					ConfirmButton.gameObject.SetActive(false);
					BuyButton.gameObject.SetActive(false);
					DeleteButton.gameObject.SetActive(true);
					// Without an onUse callback the use button stays hidden, leaving delete as the
					// only action.
					UseButton.gameObject.SetActive(onUse != null);
					DeleteButton.onClick.AddListener(onDelete);
					if (onUse != null)
					{
						UseButton.onClick.AddListener(delegate {
							onUse(properties.ItemId);
						});
					}
					break;
			}
		}

		private void InitNumberPicker(NumberPickerVO numberPickerVo)
		{
			if (numberPickerVo != null)
			{
				// The handler is set before Init so the picker starts with the cost update wired.
				numberPickerVo.OnValueChanged = OnNumberPickerValueChanged;
				if (numberPicker == null)
				{
					numberPicker = Instantiate(NumberPickerTemplate);
				}
				numberPicker.Init(numberPickerVo);
				numberPicker.transform.SetParent(NumberPickerPlaceholder, false);
				numberPicker.transform.localScale = Vector3.one;
			}
			// A null VO hides the whole picker area, including any picker left over from an
			// earlier call.
			NumberPickerPlaceholder.gameObject.SetActive(numberPickerVo != null);
		}

		private void OnNumberPickerValueChanged(int value)
		{
			// Converts the picked value to packs, then multiplies by the unit cost. Value 15,
			// Interval 5 and cost 20 show 60.
			HardCurrencyCost.Value = (value / numberPicker.Interval) * properties.ItemVo.HardCurrencyCost;
		}
	}
}
