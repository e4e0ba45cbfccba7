/*
 * Shows one defense item on the map. SetProperties moves the object to the world center of the
 * item's footprint, loads the item's prefab by name through the asset provider and parents the
 * loaded instance under this object. It then applies rotation, weapon visibility and
 * construction-site state to that instance. Calling it again with the same prefab name only
 * refreshes the existing visual; a different name destroys it and starts a new load. A request
 * counter lets only the newest load's callback take effect, and each completed load is announced
 * through VisualObjectChanged.
 */
using System;
using strange.extensions.mediation.impl;
using UnityEngine;
using com.elroria.actionRTS.localization;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.basemanagement.view.views.basemanagement;
using com.elroria.actionRTS.contexts.common.view.views;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.impl;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model.defense.impl;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.commons.map.utils.helpers;
using com.elroria.actionRTS.commons.cameras;
using com.elroria.actionRTS.commons.map.view;
using com.elroria.actionRTS.contexts.gameplay.view.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.input.enums;
using com.elroria.assetbundle.assetprovider;
using com.elroria.assetbundle.fileLoading.delegates;

namespace com.elroria.actionRTS.contexts.defense.view.views
{
    [RequireComponent(typeof(BoxCollider))]
    public class DefenseItemView : MonoBehaviourBase
    {
        public VisualAnchors VisualAnchors;

        [SerializeField]
        protected ConstructionSiteView ConstructionSitePrefab;

        [SerializeField]
        protected GameObject SelectionMarker;
        public GameObject ItemPlacedMarker;

        /// <summary>
        /// Created from ConstructionSitePrefab on the first load and then kept across later loads;
        /// it stays null when no prefab is assigned, which skips all construction-site handling.
        /// </summary>
        private ConstructionSiteView constructionSiteView;
        private GameObject visualObject;
        /// <summary>
        /// Number of the latest prefab load request; each InstantiatePrefab call raises it, so a
        /// callback holding an older number is discarded.
        /// </summary>
        private int assetRequestId;

        public event Action<IVisualComponent, GameObject> VisualObjectChanged;

        public ServerEntityKey ModelUniqueId { get; private set; }
        public Int32 BalancingId { get; private set; }
        /// <summary>
        /// Set only from weapon components; any other component leaves the previous value in place,
        /// which starts at 0.
        /// </summary>
        public Single RotationAngle { get; private set; }

        public GameObject VisualObject
        {
            get
            {
                return visualObject;
            }
        }

        /// <summary>
        /// Unity throws when assigning a tag that is not defined in the project, so "DefenseItem"
        /// must exist there. Both markers start hidden.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            tag = "DefenseItem";
            SelectionMarker.SetActive(false);
            ItemPlacedMarker.SetActive(false);
        }

        /// <summary>
        /// Showing the selection marker always hides the placed marker.
        /// </summary>
        public void Highlight()
        {
            SelectionMarker.SetActive(true);
            ItemPlacedMarker.SetActive(false);
        }

        public void Unhighlight()
        {
            SelectionMarker.SetActive(false);
            ItemPlacedMarker.SetActive(false);
        }

        /// <summary>
        /// Position and Size give the item's footprint. The root is moved to its world center
        /// before loading, so the visual, parented with a zero local position, lands there too.
        /// </summary>
        public void SetProperties(IVisualComponent visualComponent)
        {
            ModelUniqueId = visualComponent.ModelUniqueId;
            BalancingId = visualComponent.BalancingId;
            transform.position = MapHelper.GetWorldCenterPosition(visualComponent.Position, visualComponent.Size);
            InstantiatePrefab(visualComponent);
        }

        private void InstantiatePrefab(IVisualComponent visualComponent)
        {
            // The counter rises even on the reuse path below, so a load still pending from an
            // earlier call is dropped. Example: calls for prefab X and then Y get numbers 1 and 2;
            // if X's asset arrives afterwards, 1 != 2 and it is ignored.
            var requestId = ++assetRequestId;
            if (visualObject != null && visualObject.name == visualComponent.PrefabName)
            {
                UpdateVisualObject(visualComponent);
                return;
            }

            if (visualObject != null)
            {
                Destroy(visualObject);
            }

            // Parenting with worldPositionStays false keeps the site's prefab-local offsets
            // relative to this item.
            if (ConstructionSitePrefab != null && constructionSiteView == null)
            {
                constructionSiteView = Instantiate(ConstructionSitePrefab);
                constructionSiteView.transform.SetParent(transform, false);
                constructionSiteView.gameObject.SetActive(true);
            }

            AssetProvider.Instance.GetAsset(visualComponent.PrefabName, (GameObject asset) =>
            {
                // A null asset leaves the item without a visual, and no event is raised.
                if (asset == null || requestId != assetRequestId)
                {
                    return;
                }

                visualObject = Instantiate(asset);
                if (visualObject != null)
                {
                    visualObject.transform.SetParent(transform, false);
                    visualObject.transform.localPosition = Vector3.zero;
                    // Naming the instance after the prefab lets a later SetProperties with the
                    // same prefab name reuse it instead of reloading.
                    visualObject.name = visualComponent.PrefabName;
                    UpdateVisualObject(visualComponent);

                    // Every collider inside the loaded visual is switched off, so hits on this
                    // item meet only colliders outside the visual, such as the root BoxCollider.
                    var colliders = visualObject.GetComponentsInChildren<Collider>();
                    if (colliders != null)
                    {
                        for (int i = 0; i < colliders.Length; i++)
                        {
                            colliders[i].enabled = false;
                        }
                    }

                    // Raised only after a successful instantiation, once rotation and construction
                    // state have been applied.
                    OnVisualObjectChanged(visualComponent, visualObject);
                }
            });
        }

        /// <summary>
        /// Reached only with visualObject set, either on the reuse path or right after
        /// instantiation.
        /// </summary>
        private void UpdateVisualObject(IVisualComponent visualComponent)
        {
            if (visualComponent is IWeapon)
            {
                RotationAngle = ((IWeapon) visualComponent).RotationAngle;

                var weaponView = visualObject.GetComponent<IWeaponView>();
                if (weaponView != null && weaponView.IsHidden)
                {
                    weaponView.SetHidden(false);
                }
            }

            var rotatableView = visualObject.GetComponent<IRotatableView>();
            if (rotatableView != null)
            {
                rotatableView.RotationAngle = RotationAngle;
            }

            // Construction site
            if (constructionSiteView != null)
            {
                var baseBuilding = visualComponent as DefenseTowerModel;
                // Only a DefenseTowerModel carries a construction state. Any other component type,
                // or a tower in state None, hides the site.
                if (baseBuilding != null && baseBuilding.ConstructionState != PlayerBaseConstructionState.None)
                {
                    constructionSiteView.Show();
                }
                else
                {
                    constructionSiteView.Hide();
                }
            }
        }

        private void OnVisualObjectChanged(IVisualComponent item, GameObject itemVisualObject)
        {
            // Copying the delegate first means a listener that unsubscribes between the null check
            // and the call cannot cause a null invocation.
            var handler = VisualObjectChanged;
            if (handler != null)
            {
                handler(item, itemVisualObject);
            }
        }
    }
}
