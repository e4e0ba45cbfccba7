/*
 * Connects the defense layout screen to the rest of the game: player taps are turned into request
 * signals, and the matching confirm signals update the DefenseView and the shared
 * DefenseStateManager singleton. OnRegister attaches every confirm handler and the two
 * state-manager events, starts the music and wires tap input; OnRemove undoes this. What a tap
 * does depends on the tag of the tapped object and on the manager's CurrentState. State changes
 * and selection changes from the manager drive slot and item highlighting and the opening of the
 * context menu. Whether the layout has unsaved changes is kept in IsCurrentLayoutDirty: edits set
 * it, a successful save clears it, and upgrades are blocked while it is set.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.defense.view.enums;
using com.elroria.actionRTS.contexts.defense.view.managers;
using com.elroria.actionRTS.contexts.defense.view.signals.logic;
using com.elroria.actionRTS.contexts.defense.view.signals.network;
using com.elroria.actionRTS.contexts.defense.view.signals.ui;
using com.elroria.actionRTS.contexts.defense.view.signals.ui.vos;
using com.elroria.actionRTS.contexts.defense.view.views;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.utils.tracking.constants;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.input.enums;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using UnityEngine;
using UnityEngine.Events;
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.signals.ui;
using com.elroria.actionRTS.contexts.basemanagement.view.signals.ui.vos;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using com.elroria.network.enums;

namespace com.elroria.actionRTS.contexts.defense.view.mediators {
	/// <summary>
	/// Has no fields of its own: current state, selection, available slots and the dirty flag are
	/// all read from the DefenseStateManager singleton each time a handler runs.
	/// </summary>
	public class DefenseMediator : Mediator {

		/// <summary>
		/// Filled in by injection before OnRegister runs. Signals whose names end in Confirm carry
		/// results back and are listened to. ContextMenuButtonPressedSignal is listened to only
		/// while a context menu is open. The remaining signals are dispatched from this class.
		/// </summary>
		[Inject]
		public DefenseView View {
			get;
			set;
		}

		[Inject]
		public IInputManager InputManager {
			get;
			set;
		}

		[Inject]
		public GetCurrentDefenseLayoutConfirmSignal GetCurrentDefenseLayoutConfirmSignal {
			get;
			set;
		}

		[Inject]
		public PlaceItemSignal PlaceItemSignal {
			get;
			set;
		}

		[Inject]
		public PlaceItemConfirmSignal PlaceItemConfirmSignal {
			get;
			set;
		}

		[Inject]
		public ShowTextAlertSignal ShowTextAlertSignal {
			get;
			set;
		}

		[Inject]
		public OpenDefenseItemContextMenuSignal OpenDefenseItemContextMenuSignal {
			get;
			set;
		}

		[Inject]
		public UpdateDefenseItemContextMenuSignal UpdateDefenseItemContextMenuSignal {
			get;
			set;
		}

		[Inject]
		public ContextMenuButtonPressedSignal ContextMenuButtonPressedSignal {
			get;
			set;
		}

		[Inject]
		public RemoveItemSignal RemoveItemSignal {
			get;
			set;
		}

		[Inject]
		public RemoveItemConfirmSignal RemoveItemConfirmSignal {
			get;
			set;
		}

		[Inject]
		public RemoveAllItemsConfirmSignal RemoveAllItemsConfirmSignal {
			get;
			set;
		}

		[Inject]
		public RotateItemSignal RotateItemSignal {
			get;
			set;
		}

		[Inject]
		public RotateItemConfirmSignal RotateItemConfirmSignal {
			get;
			set;
		}

		[Inject]
		public ClosePanelSignal ClosePanelSignal {
			get;
			set;
		}

		[Inject]
		public MoveItemSignal MoveItemSignal {
			get;
			set;
		}

		[Inject]
		public MoveItemConfirmSignal MoveItemConfirmSignal {
			get;
			set;
		}

		[Inject]
		public GetAvailableSlotsForMoveItemSignal GetAvailableSlotsForMoveItemSignal {
			get;
			set;
		}

		[Inject]
		public GetAvailableSlotsForMoveItemConfirmSignal GetAvailableSlotsForMoveItemConfirmSignal {
			get;
			set;
		}

		[Inject]
		public OpenConstructionConfirmationDialogSignal OpenConstructionConfirmationDialogSignal {
			get;
			set;
		}

		[Inject]
		public StartBuildingUpgradeConfirmSignal StartBuildingUpgradeConfirmSignal {
			get;
			set;
		}

		[Inject]
		public StartUpgradeItemConfirmSignal StartUpgradeItemConfirmSignal {
			get;
			set;
		}

		[Inject]
		public FinishItemUpgradeConfirmSignal FinishItemUpgradeConfirmSignal {
			get;
			set;
		}

		[Inject]
		public FinishItemUpgradeSignal FinishItemUpgradeSignal {
			get;
			set;
		}

		[Inject]
		public FinishBuildingConstructionSignal FinishBuildingConstructionSignal {
			get;
			set;
		}

		[Inject]
		public FinishBuildingConstructionConfirmSignal FinishBuildingConstructionConfirmSignal {
			get;
			set;
		}

		[Inject]
		public OpenDialogSignal OpenDialogSignal {
			get;
			set;
		}

		[Inject]
		public OpenShopDialogSignal OpenShopDialogSignal {
			get;
			set;
		}

		[Inject]
		public OpenConfirmationDialogSignal OpenConfirmationDialogSignal {
			get;
			set;
		}

		[Inject]
		public SaveCurrentLayoutSignal SaveCurrentLayoutSignal {
			get;
			set;
		}

		[Inject]
		public SaveCurrentLayoutConfirmSignal SaveCurrentLayoutConfirmSignal {
			get;
			set;
		}

		[Inject]
		public PerformAutoLayoutSignal PerformAutoLayoutSignal {
			get;
			set;
		}

		[Inject]
		public PerformAutoLayoutConfirmSignal PerformAutoLayoutConfirmSignal {
			get;
			set;
		}

		[Inject]
		public OpenBuildingInfoDialogSignal OpenBuildingInfoDialogSignal {
			get;
			set;
		}

		/// <summary>
		/// Confirm listeners are attached before InitInput, so any request that a tap dispatches
		/// already has its result handler in place.
		/// </summary>
		public override void OnRegister() {
			base.OnRegister();

			GetCurrentDefenseLayoutConfirmSignal.AddListener(OnGetCurrentDefenseLayoutConfirm);
			PlaceItemConfirmSignal.AddListener(OnPlaceItemConfirm);
			RemoveItemConfirmSignal.AddListener(OnRemoveItemConfirm);
			RemoveAllItemsConfirmSignal.AddListener(OnRemoveAllItemsConfirm);
			RotateItemConfirmSignal.AddListener(OnRotateItemConfirm);
			GetAvailableSlotsForMoveItemConfirmSignal.AddListener(OnGetAvailableSlotsForMoveItemConfirm);
			MoveItemConfirmSignal.AddListener(OnMoveItemConfirm);
			StartBuildingUpgradeConfirmSignal.AddListener(OnStartBuildingUpgradeConfirm);
			StartUpgradeItemConfirmSignal.AddListener(OnStartUpgradeItemConfirm);
			FinishBuildingConstructionConfirmSignal.AddListener(OnFinishBuildingConstructionConfirm);
			FinishItemUpgradeConfirmSignal.AddListener(OnFinishItemUpgradeConfirm);
			SaveCurrentLayoutConfirmSignal.AddListener(OnSaveCurrentLayoutConfirm);
			PerformAutoLayoutConfirmSignal.AddListener(OnPerformAutoLayoutConfirm);

			// These are plain C# events on the singleton, so OnRemove must detach them or the
			// manager would keep calling this mediator after removal.
			MonoSingleton<DefenseStateManager>.Instance.StateChanged += OnStateChanged;
			MonoSingleton<DefenseStateManager>.Instance.SelectedItemChanged += OnSelectedItemChanged;

			SetupAudio();
			InitInput();
		}

		public override void OnRemove() {
			base.OnRemove();

			// Clearing the input manager drops the tap action added in InitInput, so no tap
			// reaches this mediator after removal.
			InputManager.Clear();

			// Each removal mirrors an AddListener in OnRegister, and the handler lists must stay
			// in step when a signal is added or dropped.
			GetCurrentDefenseLayoutConfirmSignal.RemoveListener(OnGetCurrentDefenseLayoutConfirm);
			PlaceItemConfirmSignal.RemoveListener(OnPlaceItemConfirm);
			RemoveItemConfirmSignal.RemoveListener(OnRemoveItemConfirm);
			RemoveAllItemsConfirmSignal.RemoveListener(OnRemoveAllItemsConfirm);
			RotateItemConfirmSignal.RemoveListener(OnRotateItemConfirm);
			GetAvailableSlotsForMoveItemConfirmSignal.RemoveListener(OnGetAvailableSlotsForMoveItemConfirm);
			MoveItemConfirmSignal.RemoveListener(OnMoveItemConfirm);
			StartBuildingUpgradeConfirmSignal.RemoveListener(OnStartBuildingUpgradeConfirm);
			StartUpgradeItemConfirmSignal.RemoveListener(OnStartUpgradeItemConfirm);
			FinishBuildingConstructionConfirmSignal.RemoveListener(OnFinishBuildingConstructionConfirm);
			FinishItemUpgradeConfirmSignal.RemoveListener(OnFinishItemUpgradeConfirm);
			SaveCurrentLayoutConfirmSignal.RemoveListener(OnSaveCurrentLayoutConfirm);
			PerformAutoLayoutConfirmSignal.RemoveListener(OnPerformAutoLayoutConfirm);

			// Unsubscribing happens only when an instance is returned, so a null instance is never
			// dereferenced during teardown.
			if (MonoSingleton<DefenseStateManager>.Instance != null) {
				MonoSingleton<DefenseStateManager>.Instance.StateChanged -= OnStateChanged;
				MonoSingleton<DefenseStateManager>.Instance.SelectedItemChanged -= OnSelectedItemChanged;
			}
		}

		#region Incoming Signal Events

		/// <summary>
		/// Builds the whole map from the layout model; the other confirm handlers only patch single
		/// items through AddOrUpdateDefenseItem.
		/// </summary>
		private void OnGetCurrentDefenseLayoutConfirm(CurrentDefenseLayoutVO vo) {
			View.GenerateMap(vo.MapModel);
		}

		/// <summary>
		/// On success the item is drawn, the layout is flagged unsaved and ResetState is called on
		/// the manager. On failure a warning alert is shown instead.
		/// </summary>
		private void OnPlaceItemConfirm(PlaceItemConfirmVO vo) {
			if (vo.Status == CommandStatusEnum.Success) {
				View.AddOrUpdateDefenseItem(vo.DefenseItem);

				MonoSingleton<DefenseStateManager>.Instance.IsCurrentLayoutDirty = true;
				MonoSingleton<DefenseStateManager>.Instance.ResetState();
			} else {
				string _key;

				// SlotOccupied maps to a localisation key. Any other error builds the alert text
				// from status and error, e.g. status X and error Y give "X: Y".
				switch (vo.Error) {
					case PlaceItemConfirmVO.ErrorType.SlotOccupied:
						_key = "alert_placement_invalidDefensePosition";
						break;

					default:
						_key = string.Format("{0}: {1}", vo.Status, vo.Error);
						break;
				}

				ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, _key));
			}
		}

		/// <summary>
		/// Only success has an effect: the item view with that id is removed and the layout is
		/// flagged unsaved, while a failed remove leaves the view unchanged.
		/// </summary>
		private void OnRemoveItemConfirm(RemoveItemConfirmVO vo) {
			if (vo.Status == CommandStatusEnum.Success) {
				View.RemoveDefenseItem(vo.RemovedItem.ModelUniqueId);

				MonoSingleton<DefenseStateManager>.Instance.IsCurrentLayoutDirty = true;
			}
		}

		/// <summary>
		/// All item views are rebuilt from the returned map model rather than removed one by one,
		/// then the manager is reset and the layout flagged unsaved.
		/// </summary>
		private void OnRemoveAllItemsConfirm(RemoveAllItemsConfirmVO vo) {
			if (vo.Status == CommandStatusEnum.Success) {
				View.UpdateItems(vo.MapModel);

				MonoSingleton<DefenseStateManager>.Instance.ResetState();
				MonoSingleton<DefenseStateManager>.Instance.IsCurrentLayoutDirty = true;
			}
		}

		private void OnRotateItemConfirm(RotateItemConfirmVO vo) {
			if (vo.Status == CommandStatusEnum.Success) {
				View.AddOrUpdateDefenseItem(vo.UpdatedItem);

				MonoSingleton<DefenseStateManager>.Instance.IsCurrentLayoutDirty = true;
			}
		}

		/// <summary>
		/// Second step of a move, requested by the Move menu button or by a new selection in Moving
		/// state. StartMoving gets the item id and the free tiles, and the Moving branch of
		/// OnStateChanged highlights AvailableSlots from the same manager.
		/// </summary>
		private void OnGetAvailableSlotsForMoveItemConfirm(GetAvailableSlotsForMoveItemConfirmVO vo) {
			if (vo.Status == CommandStatusEnum.Success) {
				MonoSingleton<DefenseStateManager>.Instance.StartMoving(vo.SelectedItem.ModelUniqueId, vo.AvailableTiles);
			}
		}

		/// <summary>
		/// The move target may be a slot or another item (see the tap handlers), and the confirm
		/// lists every changed item, so each one is redrawn.
		/// </summary>
		private void OnMoveItemConfirm(MoveItemConfirmVO vo) {
			if (vo.Status == CommandStatusEnum.Success) {
				for (int i = 0; i < vo.ChangedItems.Count; ++i) {
					IVisualComponent _changedItem = vo.ChangedItems[i];
					View.AddOrUpdateDefenseItem(_changedItem);
				}

				MonoSingleton<DefenseStateManager>.Instance.IsCurrentLayoutDirty = true;
				// Clearing the selection means the next item tap in Moving state selects a new
				// item instead of dispatching another move (see OnDefenseItemTap).
				MonoSingleton<DefenseStateManager>.Instance.SelectedItemId = null;
			}
		}

		/// <summary>
		/// Here the status arrives as a separate argument instead of inside the VO; only Success
		/// refreshes the context menu.
		/// </summary>
		private void OnStartBuildingUpgradeConfirm(StartBuildingUpgradeConfirmVO vo, CommandStatusEnum status) {
			if (status == CommandStatusEnum.Success) {
				OnUpgradeStarted(vo.Slot.Building.ModelUniqueId);
			}
		}

		/// <summary>
		/// Refreshes the open context menu only when the upgraded item is the selected one.
		/// Comparing a null nullable key with a key yields false, so with no selection nothing is
		/// dispatched.
		/// </summary>
		private void OnUpgradeStarted(ServerEntityKey itemId) {
			if (MonoSingleton<DefenseStateManager>.Instance.SelectedItemId == itemId) {
				UpdateDefenseItemContextMenuSignal.Dispatch(new UpdateDefenseItemContextMenuVO() {
					ModelUniqueId = MonoSingleton<DefenseStateManager>.Instance.SelectedItemId.Value
				});
			}
		}

		private void OnStartUpgradeItemConfirm(StartUpgradeItemConfirmVO vo) {
			if (vo.Status == CommandStatusEnum.Success) {
				View.AddOrUpdateDefenseItem(vo.UpgradingItem);
				OnUpgradeStarted(vo.UpgradingItem.ModelUniqueId);
			}
		}

		/// <summary>
		/// Only Success and NotEnoughHardCurrency lead to an action; every other status falls
		/// through the switch with no effect.
		/// </summary>
		private void OnFinishBuildingConstructionConfirm(ServerCommandStatus status, FinishBuildingConstructionConfirmVO vo) {
			switch (vo.Status) {
				case CommandStatusEnum.Success:
					OnUpgradeFinished(vo.Slot.Building.ModelUniqueId);
					break;

				case CommandStatusEnum.NotEnoughHardCurrency:
					OnNotEnoughHardCurrencyToFinishUpgrade(vo.Cost);
					break;
			}
		}

		/// <summary>
		/// On success the item view is redrawn first, then the context menu is refreshed if this
		/// item is selected. A NotEnoughHardCurrency status opens the missing-currency dialog with
		/// the returned costs.
		/// </summary>
		private void OnFinishItemUpgradeConfirm(FinishItemUpgradeConfirmVO confirmVo, CommandStatusEnum requestStatus) {
			if (requestStatus == CommandStatusEnum.Success) {
				View.AddOrUpdateDefenseItem(confirmVo.UpgradingItem);
				OnUpgradeFinished(confirmVo.UpgradingItem.ModelUniqueId);
			} else if (requestStatus == CommandStatusEnum.NotEnoughHardCurrency) {
				OnNotEnoughHardCurrencyToFinishUpgrade(confirmVo.Costs);
			}
		}

		/// <summary>
		/// Same check as OnUpgradeStarted: a refresh is dispatched only for the selected item.
		/// </summary>
		private void OnUpgradeFinished(ServerEntityKey modelUniqueId) {
			if (MonoSingleton<DefenseStateManager>.Instance.SelectedItemId == modelUniqueId) {
				UpdateDefenseItemContextMenuSignal.Dispatch(new UpdateDefenseItemContextMenuVO() {
					ModelUniqueId = MonoSingleton<DefenseStateManager>.Instance.SelectedItemId.Value
				});
			}
		}

		/// <summary>
		/// Takes the first cost that is insufficient and has ResourceId 101000001 and shows its
		/// MissingAmount in the MissingHCDialog, opened with ForceForeground priority. The dialog's
		/// buy callback opens the HardCurrencyShop with FinishBuilding as click source.
		/// </summary>
		private void OnNotEnoughHardCurrencyToFinishUpgrade(List<CostInfoPropertiesVO> costs) {
			OpenDialogSignal.Dispatch(
				new OpenDialogVO(
					new ScreenIdentifier("MissingHCDialog"),
					new MissingHCDialogPropertiesVO {
						MissingHardCurrency = costs.Find(cost => !cost.IsSufficient && cost.ResourceId == 101000001).MissingAmount,
						OnBuyHardCurrency = () => {
							OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.FinishBuilding, ShopTypeEnum.HardCurrencyShop);
						}
					}
				),
				DialogPriority.ForceForeground
			);
		}

		/// <summary>
		/// Success clears the dirty flag, which lets a later Upgrade press skip the save prompt. On
		/// failure a dialog is shown whose second button dispatches PerformAutoLayoutSignal; that
		/// confirm saves again, so the chain is save, auto layout, save. Cancel closes the context
		/// menu.
		/// </summary>
		private void OnSaveCurrentLayoutConfirm(EmptyConfirmVo vo, CommandStatusEnum requestStatus) {
			if (requestStatus == CommandStatusEnum.Success) {
				MonoSingleton<DefenseStateManager>.Instance.IsCurrentLayoutDirty = false;
				ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Info, "alert_saving_layoutSaved"));
			} else {
				OpenConfirmationDialogVO _dialogVo = new OpenConfirmationDialogVO() {
					Title = "defenseManagement_confirm_autoPlace_header"
				};
				_dialogVo.AddDescription("defenseManagement_confirm_autoPlace_text");
				_dialogVo.AddButton("generic_button_cancel", true, () => {
					MonoSingleton<DefenseStateManager>.Instance.CloseContextMenu();
				});
				_dialogVo.AddButton("defenseManagement_navigation_save_button", false, () => {
					PerformAutoLayoutSignal.Dispatch();
				});
				OpenConfirmationDialogSignal.Dispatch(_dialogVo);
			}
		}

		/// <summary>
		/// Redraws every item the auto layout moved, then saves at once; the dirty flag is cleared
		/// only when that save succeeds.
		/// </summary>
		private void OnPerformAutoLayoutConfirm(PerformAutoLayoutConfirmVO vo) {
			if (vo.Status == CommandStatusEnum.Success) {
				foreach (IVisualComponent _changedItem in vo.DefenseItemChanges) {
					View.AddOrUpdateDefenseItem(_changedItem);
				}

				SaveCurrentLayoutSignal.Dispatch();
			}
		}

		#endregion Incoming Signal Events

		#region Internal Events

		/// <summary>
		/// The context menu panel is closed on every state change, including entry into
		/// ContextMenu, which then reopens it for the current selection. Moving does not
		/// unhighlight items, so the item highlighted in OnSelectedItemChanged stays marked.
		/// </summary>
		private void OnStateChanged(DefenseState defenseState) {
			ClosePanelSignal.Dispatch(new ScreenIdentifier("ContextMenuPanel"));

			switch (defenseState) {
				case DefenseState.Default:
					View.UnhighlightSlots();
					View.UnhighlightItems();
					break;

				case DefenseState.Placing:
					View.UnhighlightItems();
					View.HighlightSlots(MonoSingleton<DefenseStateManager>.Instance.AvailableSlots);
					break;

				case DefenseState.ContextMenu:
					// Entering ContextMenu with no selected item opens no menu.
					if (MonoSingleton<DefenseStateManager>.Instance.SelectedItemId != null) {
						OpenContextMenu(MonoSingleton<DefenseStateManager>.Instance.SelectedItemId.Value);
					}

					break;

				case DefenseState.Moving:
					View.HighlightSlots(MonoSingleton<DefenseStateManager>.Instance.AvailableSlots);
					break;
			}
		}

		/// <summary>
		/// Acts only in Moving state. A new selection is highlighted and its free slots are
		/// requested, with the answer arriving in OnGetAvailableSlotsForMoveItemConfirm; a cleared
		/// selection removes the slot highlights.
		/// </summary>
		private void OnSelectedItemChanged(ServerEntityKey? newSelectedItemId) {
			switch (MonoSingleton<DefenseStateManager>.Instance.CurrentState) {
				case DefenseState.Moving:
					View.UnhighlightItems();

					if (newSelectedItemId != null) {
						View.HighlightItem(newSelectedItemId.Value);

						GetAvailableSlotsForMoveItemSignal.Dispatch(newSelectedItemId.Value);
					} else {
						View.UnhighlightSlots();
					}

					break;
			}
		}

		private void SetupAudio() {
			AudioManager.Instance.PlaySingleInstance(AudioClipEnum.Music_Basemanagement_Basemanagement, true);
		}

		/// <summary>
		/// The view registers its own input on the same action set first. The mediator then adds
		/// tap handling and sets the manager to PlayerDefault.
		/// </summary>
		private void InitInput() {
			View.InitInput(InputManager, ActionSet.PlayerControlDefault);

			InputManager.AddAction(ActionSet.PlayerControlDefault, Touches.SimpleTap, OnPlayerControlSimpleTap);
			InputManager.State = InputManagerState.PlayerDefault;
		}

		/// <summary>
		/// Routes by the tag of the tapped object. Taps that hit nothing, or an object with any
		/// other tag, are ignored.
		/// </summary>
		private void OnPlayerControlSimpleTap(Gesture gesture) {
			if (gesture.pickedObject != null) {
				switch (gesture.pickedObject.tag) {
					case "DefenseSlot":
						OnDefenseSlotTap(gesture.pickedObject);
						break;

					case "DefenseItem":
						OnDefenseItemTap(gesture.pickedObject);
						break;

					case "Terrain":
						OnTerrainTap();
						break;
				}
			}
		}

		/// <summary>
		/// Taps on objects without a DefenseSlotView are ignored. In Placing the selected storage
		/// item is placed on this slot unless its id is -1; in Moving the selected item is moved
		/// here if one is selected. Other states ignore slot taps.
		/// </summary>
		private void OnDefenseSlotTap(GameObject slotObject) {
			DefenseSlotView _view = slotObject.GetComponent<DefenseSlotView>();

			if (_view != null) {
				switch (MonoSingleton<DefenseStateManager>.Instance.CurrentState) {
					case DefenseState.Placing:
						int _selectedStorageItemId = MonoSingleton<DefenseStateManager>.Instance.SelectedStorageItemId;

						if (_selectedStorageItemId != -1) {
							PlaceItemSignal.Dispatch(_selectedStorageItemId, _view.ModelUniqueId);
						}

						break;

					case DefenseState.Moving:
						if (MonoSingleton<DefenseStateManager>.Instance.SelectedItemId != null) {
							MoveItemSignal.Dispatch(new MoveItemVO() {
							ItemToMove = MonoSingleton<DefenseStateManager>.Instance.SelectedItemId.Value,
							PlaceToMove = _view.ModelUniqueId
							});
						}

						break;
				}
			}
		}

		/// <summary>
		/// Default and ContextMenu open the menu for the tapped item. In Moving, the first item tap
		/// selects the item and a later tap on an item dispatches a move with that item as target.
		/// Placing rejects the tap with the same alert as an occupied slot.
		/// </summary>
		private void OnDefenseItemTap(GameObject itemObject) {
			DefenseItemView _view = itemObject.GetComponent<DefenseItemView>();

			if (_view != null) {
				switch (MonoSingleton<DefenseStateManager>.Instance.CurrentState) {
					case DefenseState.Default:
					case DefenseState.ContextMenu:
						MonoSingleton<DefenseStateManager>.Instance.StartContextMenu(_view.ModelUniqueId);
						break;

					case DefenseState.Moving:
						if (MonoSingleton<DefenseStateManager>.Instance.SelectedItemId != null) {
							MoveItemSignal.Dispatch(new MoveItemVO() {
								ItemToMove = MonoSingleton<DefenseStateManager>.Instance.SelectedItemId.Value,
								PlaceToMove = _view.ModelUniqueId
							});
						} else {
							MonoSingleton<DefenseStateManager>.Instance.SelectedItemId = _view.ModelUniqueId;
						}

						break;

					case DefenseState.Placing:
						ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_placement_invalidDefensePosition"));
						break;

				}
			}
		}

		/// <summary>
		/// Terrain taps only matter while placing, where they show the invalid-position alert; in
		/// any other state they do nothing.
		/// </summary>
		private void OnTerrainTap() {
			switch (MonoSingleton<DefenseStateManager>.Instance.CurrentState) {
					case DefenseState.Placing:
						ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_placement_invalidDefensePosition"));
						break;
				}
		}

		/// <summary>
		/// Nothing happens if the view has no item with this id. Items with y below 5 get their
		/// BoxCollider center added, e.g. position (2, 0, 3) and center (0, 1.5, 0) give a target
		/// of (2, 1.5, 3); other items use their position as is.
		/// </summary>
		private void OpenContextMenu(ServerEntityKey defenseItemId) {
			DefenseItemView _itemView = View.GetItemById(defenseItemId);

			if (_itemView == null) {
				return;
			}

			Vector3 targetPosition = _itemView.transform.position;

			if (targetPosition.y < 5f) {
				targetPosition += _itemView.GetComponent<BoxCollider>().center;
			}

			// Opening waits for the camera: the button listener, the menu and the highlight are
			// all set up in the completion callback, so nothing is shown while the camera moves.
			View.Camera.MoveToTargetPosition(
				targetPosition,
				() => {
					ContextMenuButtonPressedSignal.AddListener(OnContextMenuButtonPressed);
					OpenDefenseItemContextMenuSignal.Dispatch(new OpenDefenseItemContextMenuVO() { ModelUniqueId = _itemView.ModelUniqueId });
					_itemView.Highlight();
				}
			);
		}

		/// <summary>
		/// The listener is removed when the VO is null or when the pressed button does not ask to
		/// keep the menu open. A VO with a null button keeps the listener attached, while the block
		/// at the end still resets state for it.
		/// </summary>
		private void OnContextMenuButtonPressed(ContextMenuButtonPressedVO ctxMenuButtonPressedVo) {
			if (ctxMenuButtonPressedVo == null || (ctxMenuButtonPressedVo.ContextMenuButtonVo != null && !ctxMenuButtonPressedVo.ContextMenuButtonVo.IsKeepContextMenuOpenAfterClick)) {
				ContextMenuButtonPressedSignal.RemoveListener(OnContextMenuButtonPressed);
			}

			// Every action needs the selected item; without one this returns early, so neither the
			// action nor the state reset below runs.
			if (MonoSingleton<DefenseStateManager>.Instance.SelectedItemId == null) {
				return;
			}

			ServerEntityKey _modelUniqueId = MonoSingleton<DefenseStateManager>.Instance.SelectedItemId.Value;

			if (ctxMenuButtonPressedVo != null && ctxMenuButtonPressedVo.ContextMenuButtonVo != null) {
				switch (ctxMenuButtonPressedVo.ContextMenuButtonVo.ButtonType) {
					case ContextMenuButtonType.Rotate:
						RotateItemSignal.Dispatch(_modelUniqueId);
						break;

					case ContextMenuButtonType.Move:
						GetAvailableSlotsForMoveItemSignal.Dispatch(_modelUniqueId);
						break;

					case ContextMenuButtonType.Store:
						RemoveItemSignal.Dispatch(_modelUniqueId);
						break;

					// An upgrade needs a saved layout. While IsCurrentLayoutDirty is set, a dialog
					// offers Save (Cancel closes the context menu); the upgrade dialog opens only
					// after a successful save has cleared the flag.
					case ContextMenuButtonType.Upgrade:
						if (MonoSingleton<DefenseStateManager>.Instance.IsCurrentLayoutDirty) {
							OpenConfirmationDialogVO _dialogVo = new OpenConfirmationDialogVO() {
								Title = "defenseManagement_confirm_save_header"
							};
							_dialogVo.AddDescription("defenseManagement_confirm_saveRequired_text");
							_dialogVo.AddButton("generic_button_cancel", true, () => {
								MonoSingleton<DefenseStateManager>.Instance.CloseContextMenu();
							});
							_dialogVo.AddButton("defenseManagement_navigation_save_button", false, () => {
								SaveCurrentLayoutSignal.Dispatch();
							});
							OpenConfirmationDialogSignal.Dispatch(_dialogVo);
						} else {
							OpenConstructionConfirmationDialogSignal.Dispatch(
								new OpenConstructionConfirmationDialogSignalVO() {
									ItemId = _modelUniqueId,
									IsUpgrade = true
								}
							);
						}
						break;

					// Skip and FreeSkip both finish the upgrade: Skip passes true as finishInstant
					// and FreeSkip passes false.
					case ContextMenuButtonType.Skip:
						OnFinishUpgrade(_modelUniqueId, true);
						break;

					case ContextMenuButtonType.FreeSkip:
						OnFinishUpgrade(_modelUniqueId, false);
						break;

					// The Info case takes the id from the VO's ItemModel instead of the current
					// selection.
					case ContextMenuButtonType.Info:
						OpenBuildingInfoDialogSignal.Dispatch(
							new OpenBuildingInfoDialogSignalVo() {
								ItemId = ctxMenuButtonPressedVo.ItemModel.ModelUniqueId
							}
						);
						break;
				}
			}

			// Same test as the listener removal above, but a missing button VO also counts here.
			// The reset runs only while the state is still ContextMenu, so any other state is left
			// alone.
			if (ctxMenuButtonPressedVo == null 
				|| ctxMenuButtonPressedVo.ContextMenuButtonVo == null 
				|| !ctxMenuButtonPressedVo.ContextMenuButtonVo.IsKeepContextMenuOpenAfterClick) {

				if (MonoSingleton<DefenseStateManager>.Instance.CurrentState == DefenseState.ContextMenu) {
					MonoSingleton<DefenseStateManager>.Instance.ResetState();
				}
			}
		}

		/// <summary>
		/// A key whose EntityToken.ElementId equals 120000000 goes through
		/// FinishBuildingConstructionSignal, and every other key goes through
		/// FinishItemUpgradeSignal. Both carry the instant flag unchanged.
		/// </summary>
		private void OnFinishUpgrade(ServerEntityKey itemId, bool finishInstant) {
			if (itemId.EntityToken.ElementId == 120000000) {
				FinishBuildingConstructionSignal.Dispatch(new FinishBuildingConstructionVO {
					ItemId = itemId,
					IsInstant = finishInstant
				});
			} else {
				FinishItemUpgradeSignal.Dispatch(itemId, finishInstant);
			}
		}

		#endregion Internal Events
	}
}
