using System;
using System.Collections.Generic;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.defense.view.enums;
using com.elroria.actionRTS.contexts.defense.view.views.map;

namespace com.elroria.actionRTS.contexts.defense.view.managers
{
    /// <summary>
    /// The defense editor's shared state: the current mode, the selected placed item or storage
    /// entry, the slots the selection may go to, whether the layout has unsaved edits, and the
    /// chosen range overlay. Mediators follow it through its events.
    /// </summary>
    public class DefenseStateManager : MonoSingleton<DefenseStateManager>
    {
        public const int NoStorageItem = -1;

        private ServerEntityKey? selectedItemId;
        private ShootingRangeType shootingRangeOptions = ShootingRangeType.Land;

        /// <summary>
        /// Raised on every state set, also when the state stays the same (new slots to highlight).
        /// </summary>
        public event Action<DefenseState> StateChanged;

        public event Action<ServerEntityKey?> SelectedItemChanged;

        public event Action<ShootingRangeType> ShootingRangeOptionsChanged;

        public DefenseStateManager()
        {
            SelectedStorageItemId = NoStorageItem;
            AvailableSlots = new List<ServerEntityKey>();
        }

        public DefenseState CurrentState { get; private set; }

        /// <summary>
        /// Balancing id of the storage entry being placed, or NoStorageItem.
        /// </summary>
        public int SelectedStorageItemId { get; private set; }

        /// <summary>
        /// Slots the current placement or move may target.
        /// </summary>
        public List<ServerEntityKey> AvailableSlots { get; private set; }

        public bool IsCurrentLayoutDirty { get; set; }

        public ServerEntityKey? SelectedItemId
        {
            get { return selectedItemId; }
            set
            {
                if (selectedItemId == value)
                {
                    return;
                }

                selectedItemId = value;
                Action<ServerEntityKey?> handler = SelectedItemChanged;
                if (handler != null)
                {
                    handler(selectedItemId);
                }
            }
        }

        public ShootingRangeType ShootingRangeOptions
        {
            get { return shootingRangeOptions; }
            set
            {
                if (shootingRangeOptions == value)
                {
                    return;
                }

                shootingRangeOptions = value;
                Action<ShootingRangeType> handler = ShootingRangeOptionsChanged;
                if (handler != null)
                {
                    handler(shootingRangeOptions);
                }
            }
        }

        /// <summary>
        /// Back to idle: no selection, no target slots.
        /// </summary>
        public void ResetState()
        {
            SelectedStorageItemId = NoStorageItem;
            AvailableSlots = new List<ServerEntityKey>();
            SelectedItemId = null;
            SetState(DefenseState.Default);
        }

        /// <summary>
        /// Selects a placed item and shows its context menu.
        /// </summary>
        public void StartContextMenu(ServerEntityKey itemId)
        {
            SelectedStorageItemId = NoStorageItem;
            AvailableSlots = new List<ServerEntityKey>();
            SelectedItemId = itemId;
            SetState(DefenseState.ContextMenu);
        }

        public void CloseContextMenu()
        {
            ResetState();
        }

        /// <summary>
        /// Starts placing the storage entry with the given balancing id on one of the given slots.
        /// </summary>
        public void StartPlacing(int balancingId, List<ServerEntityKey> availableSlots)
        {
            SelectedItemId = null;
            SelectedStorageItemId = balancingId;
            AvailableSlots = availableSlots ?? new List<ServerEntityKey>();
            SetState(DefenseState.Placing);
        }

        /// <summary>
        /// Starts (or goes on) moving the given item to one of the given slots. The selection is
        /// set before the mode, so selection listeners do not ask for the slots again.
        /// </summary>
        public void StartMoving(ServerEntityKey itemId, List<ServerEntityKey> availableSlots)
        {
            SelectedStorageItemId = NoStorageItem;
            if (CurrentState != DefenseState.Moving)
            {
                SelectedItemId = itemId;
            }
            else
            {
                selectedItemId = itemId;
            }

            AvailableSlots = availableSlots ?? new List<ServerEntityKey>();
            SetState(DefenseState.Moving);
        }

        private void SetState(DefenseState state)
        {
            CurrentState = state;
            Action<DefenseState> handler = StateChanged;
            if (handler != null)
            {
                handler(state);
            }
        }
    }
}
