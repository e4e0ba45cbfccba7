/*
 * Keeps the shooting range view in step with the defense layout and with the DefenseStateManager's
 * state. A layout confirm initialises the view from its map model. Successful move, place, remove,
 * auto-layout and remove-all confirms change the view's items and then refresh them. Rotations
 * update only the rotated item. The visible range options come from the manager, except while an
 * item is being placed or moved, when they are hidden. OnRemove mirrors each subscription made in
 * OnRegister.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.view.managers;
using com.elroria.actionRTS.contexts.defense.view.signals.logic;
using com.elroria.actionRTS.contexts.defense.view.views.map;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.main.controller.utils;
using strange.extensions.mediation.impl;

namespace com.elroria.actionRTS.contexts.defense.view.mediators.map
{
    public class ShootingRangesMediator : Mediator
    {
        [Inject]
        public ShootingRangesView View { get; set; }

        [Inject]
        public GetCurrentDefenseLayoutSignal GetCurrentDefenseLayoutSignal { get; set; }

        [Inject]
        public GetCurrentDefenseLayoutConfirmSignal GetCurrentDefenseLayoutConfirmSignal { get; set; }

        [Inject]
        public MoveItemConfirmSignal MoveItemConfirmSignal { get; set; }

        [Inject]
        public RotateItemConfirmSignal RotateItemConfirmSignal { get; set; }

        [Inject]
        public RemoveItemConfirmSignal RemoveItemConfirmSignal { get; set; }

        [Inject]
        public PlaceItemConfirmSignal PlaceItemConfirmSignal { get; set; }

        [Inject]
        public RemoveAllItemsConfirmSignal RemoveAllItemsConfirmSignal { get; set; }

        [Inject]
        public PerformAutoLayoutConfirmSignal PerformAutoLayoutConfirmSignal { get; set; }

        public override void OnRegister()
        {
            GetCurrentDefenseLayoutConfirmSignal.AddListener(OnGetCurrentDefenseLayoutConfirm);
            MoveItemConfirmSignal.AddListener(OnMoveItemConfirm);
            RotateItemConfirmSignal.AddListener(OnRotateItemConfirm);
            RemoveItemConfirmSignal.AddListener(OnRemoveItemConfirm);
            PlaceItemConfirmSignal.AddListener(OnPlaceItemConfirm);
            RemoveAllItemsConfirmSignal.AddListener(OnRemoveAllItemsConfirm);
            PerformAutoLayoutConfirmSignal.AddListener(OnPerformAutoLayoutConfirm);

            // The manager's events are subscribed only if its singleton exists at register time;
            // without it, state and option changes never reach this view.
            if (MonoSingleton<DefenseStateManager>.Instance != null)
            {
                MonoSingleton<DefenseStateManager>.Instance.StateChanged += OnStateChanged;
                MonoSingleton<DefenseStateManager>.Instance.ShootingRangeOptionsChanged += OnShootingRangeOptionsChanged;
            }
            // The base registration runs after all handlers are attached.
            base.OnRegister();
        }

        public override void OnRemove()
        {
            GetCurrentDefenseLayoutConfirmSignal.RemoveListener(OnGetCurrentDefenseLayoutConfirm);
            MoveItemConfirmSignal.RemoveListener(OnMoveItemConfirm);
            RotateItemConfirmSignal.RemoveListener(OnRotateItemConfirm);
            RemoveItemConfirmSignal.RemoveListener(OnRemoveItemConfirm);
            PlaceItemConfirmSignal.RemoveListener(OnPlaceItemConfirm);
            RemoveAllItemsConfirmSignal.RemoveListener(OnRemoveAllItemsConfirm);
            PerformAutoLayoutConfirmSignal.RemoveListener(OnPerformAutoLayoutConfirm);

            if (MonoSingleton<DefenseStateManager>.Instance != null)
            {
                MonoSingleton<DefenseStateManager>.Instance.StateChanged -= OnStateChanged;
                MonoSingleton<DefenseStateManager>.Instance.ShootingRangeOptionsChanged -= OnShootingRangeOptionsChanged;
            }
            base.OnRemove();
        }

        private void OnGetCurrentDefenseLayoutConfirm(CurrentDefenseLayoutVO vo)
        {
            // The view is built from the map model carried by the layout confirm.
            View.Init(vo.MapModel);
        }

        private void OnMoveItemConfirm(MoveItemConfirmVO vo)
        {
            switch (vo.Status)
            {
                case CommandStatusEnum.Success:
                    // A move changes no item set, so only the refresh pass runs.
                    View.UpdateItems();
                    break;
            }
        }

        private void OnPerformAutoLayoutConfirm(PerformAutoLayoutConfirmVO vo)
        {
            if (vo.Status == CommandStatusEnum.Success)
            {
                // Adds or updates each changed item first, then runs one UpdateItems pass for the
                // whole batch instead of one per item.
                for (int i = 0; i < vo.DefenseItemChanges.Count; i++)
                {
                    View.AddOrUpdateItem(vo.DefenseItemChanges[i]);
                }
                View.UpdateItems();
            }
        }

        private void OnPlaceItemConfirm(PlaceItemConfirmVO vo)
        {
            if (vo.Status == CommandStatusEnum.Success)
            {
                // The new item is added before the refresh so that UpdateItems includes it.
                View.AddItem(vo.DefenseItem);
                View.UpdateItems();
            }
        }

        private void OnRemoveAllItemsConfirm(RemoveAllItemsConfirmVO vo)
        {
            if (vo.Status == CommandStatusEnum.Success)
            {
                // After clearing, the view is rebuilt from the map model in the confirm, as on the
                // first layout load.
                View.Clear();
                View.Init(vo.MapModel);
            }
        }

        private void OnRemoveItemConfirm(RemoveItemConfirmVO vo)
        {
            switch (vo.Status)
            {
                case CommandStatusEnum.Success:
                    // The item is removed before the refresh so that UpdateItems no longer counts
                    // it.
                    View.RemoveItem(vo.RemovedItem);
                    View.UpdateItems();
                    break;
            }
        }

        private void OnRotateItemConfirm(RotateItemConfirmVO vo)
        {
            switch (vo.Status)
            {
                case CommandStatusEnum.Success:
                    // Only the rotated item is updated; no UpdateItems pass follows, unlike move,
                    // place and remove.
                    View.UpdateItem(vo.UpdatedItem);
                    break;
            }
        }

        private void OnShootingRangeOptionsChanged(ShootingRangeType shootingRangeOptions)
        {
            // Applied as given, whatever the current state is.
            View.ShootingRangeOptions = shootingRangeOptions;
        }

        private void OnStateChanged(enums.DefenseState state)
        {
            // For example, with manager options X, entering Moving sets the view to None, and
            // moving on to any state other than Placing or Moving reads X back from the manager.
            switch (state)
            {
                case enums.DefenseState.Placing:
                case enums.DefenseState.Moving:
                    View.ShootingRangeOptions = ShootingRangeType.None;
                    break;
                default:
                    View.ShootingRangeOptions = MonoSingleton<DefenseStateManager>.Instance.ShootingRangeOptions;
                    break;
            }
        }
    }
}
