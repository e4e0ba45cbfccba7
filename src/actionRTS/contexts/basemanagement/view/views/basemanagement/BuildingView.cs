/*
 * Component on each building prefab that copies identity data from a building model in Init and
 * exposes it to the slot and base views. BuildingSlotView compares PrefabName to decide whether an
 * existing instance can be reinitialized instead of reloaded. BaseManagementView matches
 * ModelUniqueId to find the slot that holds a building.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.utils.helpers;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.basemanagement.view.views.basemanagement
{
    [RequireComponent(typeof(BoxCollider))]
    [AddComponentMenu("ActionRTS/Base Management/Base Management Building")]
    public class BuildingView : MonoBehaviourBase
    {
        private ServerEntityKey _modelUniqueId;
        private bool _isResourceProducer;
        /// <summary>
        /// Both ids stay -1 until Init runs.
        /// </summary>
        private int _buildingId = -1;
        private int _balancingId = -1;
        private IPlayerBaseBuildingModel _model;


        public ServerEntityKey ModelUniqueId
        {
            get
            {
                return this._modelUniqueId;
            }
        }

        public int BuildingId
        {
            get
            {
                return this._buildingId;
            }
        }

        public int BalancingId
        {
            get
            {
                return this._balancingId;
            }
        }

        public IPlayerBaseBuildingModel Model
        {
            get
            {
                return this._model;
            }
        }

        public bool IsResourceProducer
        {
            get
            {
                return _isResourceProducer;
            }
        }

        public string PrefabName { get; private set; }

        public override void Awake()
        {
            base.Awake();
            this.tag = "Building";
        }

        /// <summary>
        /// An override that skips this base call leaves PrefabName and the ids unset, which breaks
        /// the slot's reuse check.
        /// </summary>
        public virtual void Init(IPlayerBaseBuildingModel model)
        {
            this._isResourceProducer = model.IsResourceProducer;
            this._modelUniqueId = model.ModelUniqueId;
            this._balancingId = model.BalancingId;
            this._buildingId = model.BuildingId;
            this._model = model;

            this.PrefabName = model.PrefabName;
        }
    }
}
