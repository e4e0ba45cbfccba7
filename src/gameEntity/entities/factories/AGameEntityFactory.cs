/*
 * Turns a creation VO into a ready game entity. The concrete subclass picks the entity class from
 * the token. This base class then initialises the entity and sets its ownership and parent token.
 * Last, it builds the inventory for the token's type and wraps it in a new BuffSystem tied to the
 * per-second update signal.
 */
using System;

using com.elroria.gameEntity.model;
using com.elroria.gameEntity.model.vos;
using com.elroria.gameEntity.model.items;
using com.elroria.gameEntity.systems;
using com.elroria.gameEntity.signals;
using com.elroria.gameEntity.vos.balancing.formulas;

namespace com.elroria.gameEntity.entities.factories
{
    public abstract class AGameEntityFactory
    {
	    /// <summary>
	    /// When true, Create skips InitEntity, so entities can be built without their runtime
	    /// setup.
	    /// </summary>
	    public bool isUnitTest = false;
	    
		protected AGameEntityFactory()
        {
        }

        #region Injections
        [Inject]
        public GameEntityModel GameEntityModel { get; set; }
        
        [Inject]
        public BalancingModel BalancingModel { get; set; }
        
        [Inject] 
        public AInventoryFactory InventoryFactory { get; set; }

		[Inject]
		public IntervalFactory IntervalFactory { get; set; }

		[Inject]
		public AFormulaFactory FormulaFactory { get; set; }

		[Inject]
		public GameEntityUpdateIntervalBuffsSignal UpdateEachSecondSignal { get; set; }
        #endregion

        #region Public Methods

        public AGameEntity Create(GameEntityCreationVO entityCreation)
        {
			IGameEntityToken token = entityCreation.Token;
			AGameEntity entity = CreateEntityForType(token);
			// An unknown token type yields null before any parent, inventory or buff system is
			// built.
			if(entity == null)
            {
				return null;
			}
            
            if (!isUnitTest)
            {
                entity.InitEntity();
            }
			entity.IsOwnEntity = entityCreation.IsOwnEntity;
			entity.ParentEntityToken = entityCreation.ParentToken;

			// An own entity with a parent token gets its parent created or fetched at once. That
			// parent is created with default flags, so it is an own entity too.
			if (entity.IsOwnEntity && entity.Parent == null && entityCreation.ParentToken != null)
            { 
				GameEntityCreationVO creationVO = new GameEntityCreationVO();
				creationVO.Token = entityCreation.ParentToken;
				bool _;
                entity.SetParent(GameEntityModel.CreateOrGetGameEntity(creationVO, out _));
			}

			// The parent link above is made before this entity has an inventory or BuffSystem,
			// which SetParent does not use.
			Inventory inventory = InventoryFactory.Create(token.Type, entityCreation.IsOwnEntity);
			entity.Inventory = inventory;
			// The BuffSystem needs both the inventory it works on and the entity that owns it, so
			// it is created last.
			entity.BuffSystem = new BuffSystem(UpdateEachSecondSignal, inventory, entity);
			
			return entity;
        }

        #endregion

        #region Abstract
        public abstract AGameEntity CreateEntityForType(IGameEntityToken token);

        public abstract bool IsRootInventoryID(int type);	
		#endregion

    }
}
