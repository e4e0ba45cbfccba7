/*
 * Shows a building under construction with its icon, name, remaining time and the cost to finish
 * it at once. Callers wire back and cancel with SetCallbacks, fill the dialog with SetProperties,
 * and refresh it with UpdateTime, UpdateInstantFinishCost and
 * UpdateHasEnoughResourcesForInstantFinish. The instant-finish button goes through an event
 * instead: Awake subscribes OnInstantFinish to its Click, which raises InstantFinish with the
 * current ItemId, and OnDestroy unsubscribes.
 */
using System;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.localization.view.views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using com.elroria.actionRTS.ui.view.views;

namespace com.elroria.actionRTS.contexts.basemanagement.view.views.ui
{
	/// <summary>
	/// Description:  This handles the selected building's info dialog when the building is busy (under construction).
	/// This contains UI and unity view/MonoBehaviour codes for the said module.
	/// This uses MVC together with signals to facilitate View to Controller and vice versa
	/// communication.
	/// </summary>
	public class ConstructionBusyDialogView : DialogScreenView {
		#region events
		/// <summary>
		/// Handlers receive whatever ItemId holds at the moment of the click.
		/// </summary>
		public event Action<ServerEntityKey> InstantFinish;
		#endregion

		#region unity variables
		[SerializeField]
		public ButtonWithCostView InstantFinishButton;

		[SerializeField]
		protected Button BackButton;

		[SerializeField]
		protected Image BuildingIcon;

		[SerializeField]
		protected TextLocalizer BuildingName;

		[SerializeField]
		protected DurationLocalizer BuildingTime;

		[SerializeField]
		protected Button CancelButton;
		#endregion

        private ImagesConfiguration imagesConfiguration = null;

		public static ConstructionBusyDialogView Instance { get; private set; }
		public ServerEntityKey ItemId { get; set; }

		/// <summary>
		/// Assign pressing callback methods.
		/// </summary>
		/// <param name="onBack">The back action.</param>
		/// <param name="onCancel">The cancel action.</param>
		public void SetCallbacks(UnityAction onBack, UnityAction onCancel) {
			// Each call adds another listener to both buttons rather than replacing earlier ones.
			BackButton.onClick.AddListener(onBack);
			CancelButton.onClick.AddListener(onCancel);
		}

		public void SetProperties(ConstructionBusyDialogPropertiesVO properties)
        {
			ItemId = properties.ItemId;

            // The icon is left unchanged until the ImagesConfiguration requested in Awake has
            // arrived.
            if(imagesConfiguration != null)
            {
                BuildingIcon.sprite = imagesConfiguration.BuildingSprites.GetSprite(properties.BuildingAssetName);
            }
            
			BuildingName.Text = properties.BuildingName;
			UpdateTime(properties.FinishingTimeInFuture);
			UpdateInstantFinishCost(properties.InstantFinishCost);
		}

		public void UpdateInstantFinishCost(long cost) {
			InstantFinishButton.SetCost(cost);
		}

		public void UpdateHasEnoughResourcesForInstantFinish(bool hasEnoughResources) {
			InstantFinishButton.UpdateHasEnoughResources(hasEnoughResources);
		}

		public void UpdateTime(float remainingTime) {
			// Negative remaining times are clamped, so -3.2 shows as 0.
			BuildingTime.Time = Mathf.Max(0f, remainingTime);
		}

		protected override void Awake() {
			base.Awake();
            com.elroria.assetbundle.assetprovider.AssetProvider.Instance.GetAsset("ImagesConfiguration", (ImagesConfiguration config) =>
            {
                imagesConfiguration = config;
            });
			// Instance points at the dialog last awakened and is cleared in OnDestroy.
			Instance = this;
			InstantFinishButton.Click += OnInstantFinish;
		}

		protected override void OnDestroy() {
			base.OnDestroy();
			Instance = null;
			InstantFinishButton.Click -= OnInstantFinish;
		}

		private void OnInstantFinish() {
			// The event is copied to a local first, so a handler removed between the null check
			// and the call cannot leave a null delegate to invoke.
			Action<ServerEntityKey> onInstantFinish = InstantFinish;
			if (onInstantFinish != null) {
				onInstantFinish(ItemId);
			}
		}
	}
}
