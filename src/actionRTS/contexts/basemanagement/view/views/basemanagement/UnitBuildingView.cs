/*
 * Shows the unit that a base building holds by loading its prefab and parking it under the
 * tankPlaceholder transform. Init compares the model's unit asset name with the cached
 * unitAssetName and, only when it differs, destroys the current unit and requests a new load.
 * CreateUnit receives the loaded object together with the name it was requested under, and keeps
 * it only if that name still matches.
 */
using UnityEngine;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.impl;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.actionRTS.contexts.main.model.playerBase;

namespace com.elroria.actionRTS.contexts.basemanagement.view.views.basemanagement
{
    /// <summary>
    /// View that handles an instance of building that holds units.
    /// </summary>
    public class UnitBuildingView : BuildingView
    {
        [SerializeField]
        protected Transform tankPlaceholder;
        private string unitAssetName;
        private UnitView unitView;
        private GameObject unitObject;

        public override void Init(IPlayerBaseBuildingModel model)
        {
            base.Init(model);

            // When the model has no unit, the current unit object and the cached name are kept as
            // they are.
            if(model.UnitModel != null)
            {
                string assetName = model.UnitModel.AssetName;
                if(unitAssetName != assetName)
                {
                    unitAssetName = assetName;
                    if(unitObject != null)
                    {
                        Destroy(unitObject);
                        unitObject = null;
                        unitView = null;
                    }
                    InstantiateUnit(unitAssetName);
                }
            }
        }

        private void InstantiateUnit(string prefabName) {
            PrefabHelper.Instantiate(prefabName, CreateUnit);
        }

        private void CreateUnit(string prefabName, GameObject pGameObject) {
            // A unit whose load a later Init overtook is dropped.
            if (pGameObject != null && prefabName != unitAssetName) {
                Destroy(pGameObject);
                return;
            }
            if (pGameObject != null) {
                // Parenting with worldPositionStays false and then resetting local position and
                // rotation seats the unit exactly on the placeholder.
                pGameObject.transform.SetParent(tankPlaceholder, false);
                pGameObject.transform.localPosition = Vector3.zero;
                pGameObject.transform.localRotation = Quaternion.identity;
                unitObject = pGameObject;

                unitView = pGameObject.GetComponent<UnitView>();
                if(unitView != null)
                {
                    unitView.SetAsParked();
                }
            }
        }
    }
}
