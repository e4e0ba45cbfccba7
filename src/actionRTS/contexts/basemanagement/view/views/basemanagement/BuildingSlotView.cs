/*
 * Presents one building slot: indicator objects for its unlock state, the building instance placed
 * on it, a construction-site child and a highlight marker. Init takes a slot model and updates the
 * indicators through SetNodeState. It then reuses, replaces or removes the building view, and
 * shows the construction site only while the building has a construction. Building prefabs are
 * created through PrefabHelper with a callback, and buildingRequestId lets that callback discard a
 * result that a later create or remove has made stale.
 */
using System;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.common.view.views;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.input.enums;
using com.elroria.actionRTS.utils.helpers;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.basemanagement.view.views.basemanagement
{
    [RequireComponent(typeof(BoxCollider))]
    [AddComponentMenu("ActionRTS/Base Management/Building Slot")]
    public class BuildingSlotView : MonoBehaviourBase
    {
        /// <summary>
        /// Occupied has no indicator of its own; SetState only hides the others.
        /// </summary>
        private enum SlotState
        {
            Occupied,
            Unlocked,
            UnlockWithResources,
            UnlockWithHardCurrency,
            Unlockable
        }

        public VisualAnchors VisualAnchors;

        /// <summary>
        /// The key BaseManagementView uses to map slot models to this slot.
        /// </summary>
        [SerializeField]
        protected int id;

        #region inspector fields

        /// <summary>
        /// All four state objects must be assigned, because HideAllStateIndicators touches each of
        /// them.
        /// </summary>
        [SerializeField]
        protected GameObject StateUnlockWithResources;

        [SerializeField]
        protected GameObject StateUnlockWithHardCurrency;

        [SerializeField]
        protected GameObject StateUnlockable;

        [SerializeField]
        protected GameObject StateUnlocked;

        [SerializeField]
        protected GameObject Floor;

        /// <summary>
        /// Hidden in Awake and toggled by SetHighlightState.
        /// </summary>
        [SerializeField]
        protected GameObject HighlightMarker;

        /// <summary>
        /// Optional; when set, Awake creates one instance of it as a child.
        /// </summary>
        [SerializeField]
        protected ConstructionSiteView ConstructionSitePrefab=null;

        #endregion

        private BoxCollider boxCollider;
        private BuildingView buildingView;
        private ConstructionSiteView constructionSiteView;
        /// <summary>
        /// Incremented by every RemoveBuilding call; a pending prefab callback whose captured value
        /// no longer matches destroys its object.
        /// </summary>
        private int buildingRequestId;

        #region properties

        public int SlotID
        {
            get
            {
                return id;
            }
        }

        public bool Unlocked { get; private set; }

        public bool CanUnlock { get; private set; }

        public BuildingView BuildingView
        {
            get
            {
                return this.buildingView;
            }
        }

        #endregion properties

        #region Unity API

        public override void Awake()
        {
            base.Awake();

            this.tag = "BuildingSlot";
            this.boxCollider = GetComponent<BoxCollider>();

            if (ConstructionSitePrefab != null)
            {
                constructionSiteView = Instantiate(ConstructionSitePrefab);
                // worldPositionStays false keeps the prefab's local transform relative to the
                // slot.
                constructionSiteView.transform.SetParent(this.transform, false);
                constructionSiteView.gameObject.SetActive(true);
            }

            HighlightMarker.SetActive(false);

        }

        #endregion

        public void Init(IPlayerBaseSlotModel model, Action<BuildingView> OnInitCompleted)
        {
            // The model is read without a null check, so callers must pass one.
            this.SetNodeState(model);

            if (model.Building != null)
            {
                // The slot's own collider is enabled only while the slot is empty.
                this.boxCollider.enabled = false;
                this.CreateBuilding(model.Building, OnInitCompleted);
            }
            else
            {
                this.RemoveBuilding();
                this.boxCollider.enabled = true;
            }

            if (constructionSiteView != null)
            {
                // Shown only while the building has a Construction; Show and Hide ignore repeated
                // calls.
                if(model.Building != null && model.Building.Construction != null)
                {
                    constructionSiteView.Show();
                }
                else
                {
                    constructionSiteView.Hide();
                    
                }
            }
        }

        private void RemoveBuilding()
        {
            // Incremented even when no view exists, so a load still in flight is invalidated.
            this.buildingRequestId++;
            if (this.buildingView != null)
            {
                Destroy(this.buildingView.gameObject);
                this.buildingView = null;
            }
        }

        private void CreateBuilding(IPlayerBaseBuildingModel model, Action<BuildingView> OnInitCompleted)
        {
            string prefab = model.PrefabName;
            // Same prefab: the view is reinitialized in place and the callback is invoked right
            // away, without reloading.
            if (this.buildingView != null && this.buildingView.PrefabName == prefab)
            {
                this.buildingView.Init(model);
                if (OnInitCompleted != null)
                {
                    OnInitCompleted(this.buildingView);
                }
            }
            else
            {
                this.RemoveBuilding();
                // Captured before the load. Example: id 3 is captured, then Init for an empty slot
                // runs RemoveBuilding and makes it 4; when the load returns, 3 ≠ 4 and the object
                // is destroyed.
                int requestId = this.buildingRequestId;

                PrefabHelper.Instantiate(prefab, (name, go) =>
                {
                    if (go != null && requestId != this.buildingRequestId)
                    {
                        Destroy(go);
                        return;
                    }
                    // A null result does nothing, and OnInitCompleted is not called.
                    if (go != null)
                    {
                        go.transform.SetParent(this.transform, false);
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localRotation = Quaternion.identity;

                        this.buildingView = go.GetComponent<BuildingView>();

                        if (this.buildingView != null)
                        {
                            this.buildingView.Init(model);
                            if (OnInitCompleted != null)
                            {
                                OnInitCompleted(this.buildingView);
                            }
                        }
                        else
                        {
                            // A prefab without a BuildingView is discarded, and OnInitCompleted is
                            // not called.
                            Debug.LogWarning("Prefab not configured correctly, BuildingView missing: " + prefab, this);
                            Destroy(go);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Checked in order: a building wins over the unlock flags and Unlocked wins over
        /// CanUnlock. CanUnlock splits on whether the user has the required level, and otherwise
        /// the Unlockable indicator shows.
        /// </summary>
        public void SetNodeState(IPlayerBaseSlotModel slotModel)
        {
            this.Unlocked = slotModel.Unlocked;
            this.CanUnlock = slotModel.CanUnlock;

            if (slotModel.Building != null)
            {
                this.SetState(SlotState.Occupied);
            }
            else if (slotModel.Unlocked)
            {
                this.SetState(SlotState.Unlocked);
            }
            else if (slotModel.CanUnlock)
            {
                if (slotModel.UserHasRequiredLevel == true)
                {
                    this.SetState(SlotState.UnlockWithResources);
                }
                else
                {
                    this.SetState(SlotState.UnlockWithHardCurrency);
                }
            }
            else
            {
                this.SetState(SlotState.Unlockable);
            }
        }

        public void SetHighlightState(bool show)
        {
            this.HighlightMarker.SetActive(show);
        }

        private void SetState(SlotState newState)
        {
            this.HideAllStateIndicators();

            switch (newState)
            {
                case SlotState.UnlockWithResources:
                    this.StateUnlockWithResources.SetActive(true);
                    break;

                case SlotState.UnlockWithHardCurrency:
                    this.StateUnlockWithHardCurrency.SetActive(true);
                    break;

                case SlotState.Unlockable:
                    this.StateUnlockable.SetActive(true);
                    break;

                case SlotState.Unlocked:
                    this.StateUnlocked.SetActive(true);
                    break;
            }
        }

        private void HideAllStateIndicators()
        {
            this.StateUnlockWithResources.SetActive(false);
            this.StateUnlockWithHardCurrency.SetActive(false);
            this.StateUnlockable.SetActive(false);
            this.StateUnlocked.SetActive(false);
        }
    }
}
