/*
 * Scene-level view for the base screen. It indexes its serialized building slots by slot id and
 * hands input setup to the camera view. It also routes slot model updates, slot and building
 * lookups and resource-collection effects to the right slot. Awake publishes the component through
 * the static Instance, and OnDestroy clears it.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.input.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.utils.helpers;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using CollectResourceConfirmVO = com.elroria.actionRTS.contexts.main.vos.CollectResourceConfirmVO;

namespace com.elroria.actionRTS.contexts.basemanagement.view.views.basemanagement
{
    [AddComponentMenu("ActionRTS/Base Management/Base Management")]
    public class BaseManagementView : View
    {
        /// <summary>
        /// Compared with the building's ResourceId to choose the fuel effect; any other id gets the
        /// steel effect.
        /// </summary>
        private const int FuelResourceId = 101000002;

        #region inspector fields

        [SerializeField]
        protected BaseManagementCameraView cameraView;

        [SerializeField]
        protected List<BuildingSlotView> slots = null;

        [SerializeField]
        protected GameObject CollectFuelEffect = null;

        [SerializeField]
        protected GameObject CollectSteelEffect = null;

        #endregion

        /// <summary>
        /// Built once in Awake from the serialized slot list.
        /// </summary>
        private readonly Dictionary<int, BuildingSlotView> slotsMap = new Dictionary<int, BuildingSlotView>();

        #region properties

        /// <summary>
        /// The last view to run Awake; null after OnDestroy.
        /// </summary>
        public static BaseManagementView Instance { get; private set; }

        public BaseManagementCameraView Camera
        {
            get
            {
                return this.cameraView;
            }
        }

        public IPlayerBaseBuildingModel SelectedBuilding { get; set; }

        #endregion

        protected override void Awake()
        {
            base.Awake();

            Instance = this;

            // Null entries are skipped, and for duplicate ids the first slot in the list wins.
            for (int i = 0; i < this.slots.Count; i++)
            {
                BuildingSlotView slot = this.slots[i];
                if (slot != null && this.slotsMap.ContainsKey(slot.SlotID) == false)
                {
                    this.slotsMap[slot.SlotID] = slot;
                }
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            Instance = null;
        }

        public void InitInput(IInputManager input, ActionSet actionSet)
        {
            this.cameraView.InitTouchInput(input, actionSet);
        }

        /// <summary>
        /// Does nothing for a null model or for an id not in the map; OnInitCompleted is passed on
        /// to the slot.
        /// </summary>
        public void UpdateSlot(IPlayerBaseSlotModel slotModel, Action<BuildingView> OnInitCompleted = null)
        {
            if (slotModel != null && this.slotsMap.ContainsKey(slotModel.SlotID) == true)
            {
                this.slotsMap[slotModel.SlotID].Init(slotModel, OnInitCompleted);
            }
        }

        public BuildingView GetBuildingView(ServerEntityKey buildingKey)
        {
            BuildingSlotView slotView = this.GetSlotView(buildingKey);
            return slotView != null ? slotView.BuildingView : null;
        }

        /// <summary>
        /// Linear search of the list, comparing the key of the building each slot currently holds;
        /// returns the first match or null.
        /// </summary>
        public BuildingSlotView GetSlotView(ServerEntityKey buildingKey)
        {
            for (int i = 0; i < slots.Count; i++)
            {
                BuildingSlotView slot = slots[i];
                if (slot.BuildingView != null && slot.BuildingView.ModelUniqueId == buildingKey)
                {
                    return slot;
                }
            }

            return null;
        }

        /// <summary>
        /// Map lookup by slot id; returns null when the id is unknown.
        /// </summary>
        public BuildingSlotView GetSlotView(int slotId)
        {
            BuildingSlotView view;
            if (this.slotsMap.TryGetValue(slotId, out view) == true)
            {
                return view;
            }

            return null;
        }

        /// <summary>
        /// Each missing piece (no resource flagged, no slot model, no prefab, no slot view) ends
        /// the call silently. The flags only decide whether an effect shows; the building's
        /// resource id picks which prefab.
        /// </summary>
        public void ShowResourceCollectedEffect(CollectResourceConfirmVO collectResVo)
        {
            if (collectResVo.IsFuelCollected == false && collectResVo.IsSteelCollected == false)
            {
                return;
            }

            IPlayerBaseSlotModel slotModel = collectResVo.SlotModel;
            if (slotModel == null)
            {
                return;
            }

            GameObject prefab = slotModel.Building.ResourceId == FuelResourceId ? CollectFuelEffect : CollectSteelEffect;
            if (prefab == null)
            {
                return;
            }

            BuildingSlotView slotView = this.GetSlotView(slotModel.SlotID);
            if (slotView == null)
            {
                return;
            }

            Vector3 position = slotView.transform.position;
            // The effect spawns 50 units above the slot, unparented, with identity rotation.
            position.y += 50;

            Instantiate(prefab, position, Quaternion.identity);
        }
    }
}
