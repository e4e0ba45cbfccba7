/*
 * Shows one unit's repair state in a list row: icon, localized name and level, health bar with
 * percentage, steel cost and repair time, plus one of three things: a repair button, a running
 * repair progress bar with an instant-finish button, or the unmet building and level warnings.
 * Init fills every widget from a UnitRepairInfoPropertiesVO. Clean then hides all optional parts,
 * and one branch turns back on the parts that fit the unit's state. SetCallbacks wires the repair
 * button to report UnitId, and the instant-finish button raises InstantFinish with the same
 * UnitId. The icon is set only once the images configuration, requested in Awake, has arrived
 * through its callback.
 */
using System;

using Core.Localization;
using com.elroria.assetbundle.assetprovider;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.localization.utils;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.utils.helpers;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views {
	public class UnitRepairInfoView : MonoBehaviourBase {
		#region Inspector

		[SerializeField] protected Image Icon;

		[SerializeField] protected TextLocalizer Title;

		[SerializeField] protected TextLocalizer WarningBuilding;
		[SerializeField] protected TextLocalizer WarningLevel;

		[SerializeField] protected Slider HealthBar;
		[SerializeField] protected NumberLocalizer HealthPercentage;

		[SerializeField] protected GameObject Cost;
		[SerializeField] protected Text SteelValue;
		[SerializeField] protected DurationLocalizer RequiredTimeValue;

		[SerializeField] protected Color NotEnoughSteelColor = Color.red;
		[SerializeField] protected Color EnoughSteelColor = Color.white;

		[SerializeField] public Button ButtonRepair;

		[SerializeField] public ButtonWithCostView InstantFinishButton;

		[SerializeField] protected TimeProgressBarView RepairProgressBar;

		[SerializeField] public RectTransform RepairButtonArea;

		#endregion

		/// <summary>
		/// Raised with UnitId when the instant-finish button is clicked; OnInstantFinish skips it
		/// when nothing is subscribed.
		/// </summary>
		public event Action<int> InstantFinish;

		public long InstantFinishCost {
			get;
			set;
		}

		public long SteelCost {
			get;
			private set;
		}

		public int UnitId {
			get;
			private set;
		}

		private ImagesConfiguration imagesConfiguration;

		/// <summary>
		/// The click subscription made here is removed in OnDestroy. The image configuration
		/// arrives through a callback, which may come after Init has already run.
		/// </summary>
		public override void Awake() {
			base.Awake();

			InstantFinishButton.Click += OnInstantFinish;

			AssetProvider.Instance.GetAsset<ImagesConfiguration>("ImagesConfiguration",
				(config) => { imagesConfiguration = config; });
		}

		/// <summary>
		/// Each call adds another listener, so two calls make one click invoke the repair callback
		/// twice. The lambda reads UnitId at click time, so it reports the unit from the latest
		/// Init.
		/// </summary>
		public void SetCallbacks(UnityAction<int> onRepair) {
			ButtonRepair.onClick.AddListener(()=> { onRepair.Invoke(UnitId); });
		}

		public void Init(UnitRepairInfoPropertiesVO properties) {
			UnitId = properties.UnitId;

			// If the configuration has not loaded yet, the icon keeps whatever sprite it already
			// had.
			if (imagesConfiguration != null) {
				Icon.sprite = imagesConfiguration.UnitSprites.GetSprite(properties.UnitAssetName);
			}

			Title.Text = "armyManagement_dialog_unitNameLevel";
			Title.AddReplacement("{UNITNAME}", Localize.Text(LocalizeUtil.GetUnitNameTextId(properties.UnitName)));
			Title.AddReplacement("{UNITLEVEL}", Localize.Number(properties.UnitLevel));

			WarningBuilding.Text = "armyManagement_dialog_requiredBuilding";
			WarningBuilding.AddReplacement("{BUILDINGNAME}", Localize.Text(LocalizeUtil.GetBuildingNameTextId(properties.BuildingName)));

			WarningLevel.Text = "generic_information_levelRequirement";
			WarningLevel.AddReplacement("{PLAYERLEVEL}", Localize.Number(properties.UnlockLevel));

			SteelCost = properties.SteelCost;
			SteelValue.text = properties.SteelCost.ToString();
			RequiredTimeValue.Time = properties.RepairTime;

			UpdateHealth(properties.HealthPoints, properties.MaxHealthPoints);
			UpdateInstantFinishCost(properties.InstantFinishCost);

			// Runs after all values are written and before the state branches, so parts shown by
			// an earlier Init do not stay visible when the unit's state changes.
			Clean();

			// A unit under repair shows health, progress and instant finish, but neither the
			// repair button nor the cost.
			if (properties.IsRepairing) {
				HealthBar.gameObject.SetActive(true);
				RepairProgressBar.gameObject.SetActive(true);
				RepairProgressBar.Init(properties.RepairFinishingTimeInFuture, properties.RepairTime);
				InstantFinishButton.gameObject.SetActive(true);
			} else {
				// With both requirements met, health and the repair button show, and the cost
				// shows only while the unit is not yet repaired.
				if (properties.HasRequiredBuilding && properties.HasRequiredLevel) {
					HealthBar.gameObject.SetActive(true);
					Cost.SetActive(!properties.IsRepaired);
					ButtonRepair.gameObject.SetActive(true);

					// Writes interactable only when it differs from the wanted value: a repaired
					// unit gets a disabled button, an unrepaired one an enabled button.
					if (ButtonRepair.interactable == properties.IsRepaired) {
						ButtonRepair.interactable = !properties.IsRepaired;
					}
				} else {
					// With a requirement unmet, health stays hidden and only the warning for each
					// missing requirement shows; both warnings show when both are missing.
					WarningBuilding.gameObject.SetActive(!properties.HasRequiredBuilding);
					WarningLevel.gameObject.SetActive(!properties.HasRequiredLevel);
				}
			}
		}

		public void UpdateHasEnoughSteel(bool hasEnoughSteel) {
			SteelValue.color = hasEnoughSteel ? EnoughSteelColor : NotEnoughSteelColor;
		}

		/// <summary>
		/// The percentage uses float division, for example 30 of 120 health gives 3000 / 120 = 25.
		/// </summary>
		public void UpdateHealth(long healthPoints, long maxHealthPoints) {
			HealthBar.maxValue = maxHealthPoints;
			HealthBar.value = healthPoints;
			HealthPercentage.Value = healthPoints * 100f / maxHealthPoints;
		}

		public void UpdateHasEnoughResourcesForInstantFinish(bool hasEnoughResources) {
			InstantFinishButton.UpdateHasEnoughResources(hasEnoughResources);
		}

		/// <summary>
		/// Stores the cost so callers can read it back through InstantFinishCost, then hands it to
		/// the button for display.
		/// </summary>
		public void UpdateInstantFinishCost(long cost) {
			InstantFinishCost = cost;
			InstantFinishButton.SetCost(cost);
		}

		protected void OnDestroy() {
			InstantFinishButton.Click -= OnInstantFinish;
		}

		private void Clean() {
			WarningBuilding.gameObject.SetActive(false);
			WarningLevel.gameObject.SetActive(false);
			HealthBar.gameObject.SetActive(false);
			Cost.SetActive(false);
			RepairProgressBar.gameObject.SetActive(false);
			ButtonRepair.gameObject.SetActive(false);
			InstantFinishButton.gameObject.SetActive(false);
		}

		private void OnInstantFinish() {
			if (InstantFinish == null) {
				return;
			}

			InstantFinish(UnitId);
		}
	}
}
