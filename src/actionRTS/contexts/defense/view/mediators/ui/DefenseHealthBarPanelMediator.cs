/*
 * Maintains health bars over defense towers in the defense view. OnPropertiesUpdate initialises
 * the view with the scene camera, the GetHealthBarTarget callback and the building list. Later,
 * confirm signals add, refresh, remove or clear bars, and DefenseView's VisualObjectChanged event
 * re-anchors a bar when an item's visual object is swapped. GetHealthBarTarget decides which
 * Transform a bar follows. Every subscription made in OnPanelRegister, including the event on the
 * DefenseView singleton, is undone in OnPanelRemove so nothing keeps calling this mediator after
 * removal.
 */
using System.Linq;
using com.elroria.actionRTS.contexts.common.view.views;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.defense.view.views;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.healthbars.view.mediators.vos;
using com.elroria.actionRTS.contexts.main.healthbars.view.views;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.defense.impl;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.network.enums;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.defense.view.mediators.ui
{
	public class DefenseHealthBarPanelMediator : PanelMediator<HealthBarPanelView, HealthBarPanelPropertiesVO>
	{
		/// <summary>
		/// This id is looked up both in a VisualAnchors component under the item's visual object
		/// and in the item view's own anchor list.
		/// </summary>
		private const string HealthBarAnchorId = "Health Bar";

		[Inject]
		public FinishBuildingConstructionConfirmSignal FinishBuildingConstructionConfirmSignal { get; set; }

		[Inject]
		public FinishItemUpgradeConfirmSignal FinishItemUpgradeConfirmSignal { get; set; }

		[Inject]
		public PerformAutoLayoutConfirmSignal PerformAutoLayoutConfirmSignal { get; set; }

		[Inject]
		public PlaceItemConfirmSignal PlaceItemConfirmSignal { get; set; }

		[Inject]
		public RemoveAllItemsConfirmSignal RemoveAllItemsConfirmSignal { get; set; }

		[Inject]
		public RemoveItemConfirmSignal RemoveItemConfirmSignal { get; set; }

		[Inject]
		public StartBuildingUpgradeConfirmSignal StartBuildingUpgradeConfirmSignal { get; set; }

		[Inject]
		public StartUpgradeItemConfirmSignal StartUpgradeItemConfirmSignal { get; set; }

		protected override void OnPanelRegister()
		{
			// DefenseView.Instance must already exist when the panel registers, and the same
			// instance must still exist at removal for the unsubscribe to match.
			DefenseView.Instance.VisualObjectChanged += OnVisualObjectChanged;

			RemoveItemConfirmSignal.AddListener(OnRemoveItemConfirm);
			PlaceItemConfirmSignal.AddListener(OnPlaceItemConfirm);
			RemoveAllItemsConfirmSignal.AddListener(OnRemoveAllItemsConfirm);
			PerformAutoLayoutConfirmSignal.AddListener(OnPerformAutoLayoutConfirm);
			FinishItemUpgradeConfirmSignal.AddListener(OnFinishItemUpgradeConfirm);
			StartUpgradeItemConfirmSignal.AddListener(OnStartUpgradeItemConfirm);
			StartBuildingUpgradeConfirmSignal.AddListener(OnStartBuildingUpgradeConfirm);
			FinishBuildingConstructionConfirmSignal.AddListener(OnFinishBuildingConstructionConfirm);
		}

		protected override void OnPanelRemove()
		{
			DefenseView.Instance.VisualObjectChanged -= OnVisualObjectChanged;

			RemoveItemConfirmSignal.RemoveListener(OnRemoveItemConfirm);
			PlaceItemConfirmSignal.RemoveListener(OnPlaceItemConfirm);
			RemoveAllItemsConfirmSignal.RemoveListener(OnRemoveAllItemsConfirm);
			PerformAutoLayoutConfirmSignal.RemoveListener(OnPerformAutoLayoutConfirm);
			FinishItemUpgradeConfirmSignal.RemoveListener(OnFinishItemUpgradeConfirm);
			StartUpgradeItemConfirmSignal.RemoveListener(OnStartUpgradeItemConfirm);
			StartBuildingUpgradeConfirmSignal.RemoveListener(OnStartBuildingUpgradeConfirm);
			FinishBuildingConstructionConfirmSignal.RemoveListener(OnFinishBuildingConstructionConfirm);
		}

		protected override void OnPropertiesUpdate(HealthBarPanelPropertiesVO newScreenProperties)
		{
			// The view gets GetHealthBarTarget as a delegate so it can resolve each building's
			// anchor itself.
			View.Init(DefenseView.Instance.Camera.Camera, GetHealthBarTarget, newScreenProperties.Buildings);
		}

		private void AddHealthBar(IVisualComponent item)
		{
			// Only DefenseTowerModel items get a bar; any other item is skipped, so mixed lists
			// such as auto-layout changes are safe to pass in whole.
			DefenseTowerModel itemModel = item as DefenseTowerModel;

			if (itemModel == null)
			{
				return;
			}

			View.CreateHealthBar(itemModel.ModelUniqueId, itemModel.BalancingId, GetHealthBarTarget(item.ModelUniqueId));
		}

		/// <summary>
		/// Resolution order: a "Health Bar" anchor under the visual object, else a matching entry
		/// in the item view's anchor list, else the item view's own transform. It returns null only
		/// when no item view exists for the id.
		/// </summary>
		private Transform GetHealthBarTarget(ServerEntityKey buildingId)
		{
			DefenseItemView itemView = DefenseView.Instance.GetItemById(buildingId);

			if (itemView == null)
			{
				return null;
			}

			if (itemView.VisualObject != null)
			{
				// GetComponentInChildren checks the visual object itself and then its children,
				// returning the first VisualAnchors it finds.
				VisualAnchors visualObjectAnchors = itemView.VisualObject.GetComponentInChildren<VisualAnchors>();
				Transform anchorTransform;

				if (visualObjectAnchors != null && visualObjectAnchors.TryGetAnchor(HealthBarAnchorId, out anchorTransform))
				{
					return anchorTransform;
				}
			}

			// If several anchors share the id, FirstOrDefault takes the first; a null anchor list
			// falls through to the item view's transform.
			VisualAnchor healthBarAnchor = itemView.VisualAnchors != null ? itemView.VisualAnchors.Anchors.FirstOrDefault(anchor => anchor.Id == HealthBarAnchorId) : null;

			return healthBarAnchor != null ? healthBarAnchor.Anchor : itemView.transform;
		}

		private void OnFinishBuildingConstructionConfirm(ServerCommandStatus status, FinishBuildingConstructionConfirmVO vo)
		{
			// Both the transport status and the command status must be successful before the bar
			// is refreshed.
			if (status == ServerCommandStatus.SUCCESS && vo.Status == CommandStatusEnum.Success)
			{
				View.UpdateHealthBar(vo.Slot.Building as com.elroria.actionRTS.commons.model.IContextMenuItemModel);
			}
		}

		private void OnFinishItemUpgradeConfirm(FinishItemUpgradeConfirmVO vo, CommandStatusEnum status)
		{
			if (status == CommandStatusEnum.Success)
			{
				// Finished upgrades and instant starts both go through OnItemLevelChanged, so they
				// refresh the same way.
				OnItemLevelChanged(vo.UpgradingItem);
			}
		}

		private void OnItemLevelChanged(IVisualComponent item)
		{
			View.UpdateHealthBar(item as com.elroria.actionRTS.commons.model.IContextMenuItemModel);
		}

		private void OnPerformAutoLayoutConfirm(PerformAutoLayoutConfirmVO vo)
		{
			if (vo.Status == CommandStatusEnum.Success)
			{
				// AddHealthBar is called for each changed item and filters out non-tower items
				// itself.
				foreach (IVisualComponent item in vo.DefenseItemChanges)
				{
					AddHealthBar(item);
				}
			}
		}

		private void OnPlaceItemConfirm(PlaceItemConfirmVO vo)
		{
			if (vo.Status == CommandStatusEnum.Success)
			{
				AddHealthBar(vo.DefenseItem);
			}
		}

		private void OnRemoveAllItemsConfirm(RemoveAllItemsConfirmVO vo)
		{
			if (vo.Status == CommandStatusEnum.Success)
			{
				// One Clear replaces removing the bars one by one when everything is taken off the
				// map.
				View.Clear();
			}
		}

		private void OnRemoveItemConfirm(RemoveItemConfirmVO vo)
		{
			if (vo.Status == CommandStatusEnum.Success)
			{
				// Bars are keyed by ModelUniqueId, the same key CreateHealthBar received.
				View.RemoveHealthBar(vo.RemovedItem.ModelUniqueId);
			}
		}

		private void OnStartBuildingUpgradeConfirm(StartBuildingUpgradeConfirmVO vo, CommandStatusEnum status)
		{
			if (status == CommandStatusEnum.Success)
			{
				View.UpdateHealthBar(vo.Slot.Building as com.elroria.actionRTS.commons.model.IContextMenuItemModel);
			}
		}

		private void OnStartUpgradeItemConfirm(StartUpgradeItemConfirmVO vo)
		{
			// Only instant upgrades refresh here; timed upgrades refresh when their finish
			// confirmation arrives.
			if (vo.Status == CommandStatusEnum.Success && vo.IsInstant)
			{
				OnItemLevelChanged(vo.UpgradingItem);
			}
		}

		private void OnVisualObjectChanged(IVisualComponent item, GameObject visualObject)
		{
			// The target is resolved again because the earlier anchor may belong to the visual
			// object that was just replaced.
			ServerEntityKey id = item.ModelUniqueId;

			View.UpdateHealthBar(id, GetHealthBarTarget(id));
		}
	}
}
