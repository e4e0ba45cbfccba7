/*
 * Builds the client-side entity object for a token by switching on token.Type. Every constructor
 * except the alliance one gets the factory's BalancingModel. It also reports which type id owns
 * the root inventory, and only the player type does.
 */
using com.elroria.actionRTS.balancing.gen;
using com.elroria.gameEntity;
using com.elroria.gameEntity.entities.factories;
using com.elroria.gameEntity.model;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.entities.factories
{
    public class GameEntityFactory : AGameEntityFactory
    {
	    public override AGameEntity CreateEntityForType(IGameEntityToken token)
	    {
            // Stays null for an unrecognized type, so the caller gets null after the error is
            // logged.
            AGameEntity entity = null;

            switch(token.Type)
		    {
			    case (int)GameEntityTypeHelper.GameEntityTypeID.PlayerID:
				    entity = CreatePlayerEntity(token);
				    break;
			    case (int)GameEntityTypeHelper.GameEntityTypeID.UnitID:
				    entity = CreateUnitEntity(token);
				    break;
                case (int)GameEntityTypeHelper.GameEntityTypeID.PlayerBaseID:
                    entity = CreatePlayerBaseEntity(token);
                    break;
                case (int)GameEntityTypeHelper.GameEntityTypeID.BuildingID:
                    entity = CreateBuildingEntity(token);
                    break;
                // Merchants share the BuildingEntity class; no separate merchant entity is
                // created.
                case (int)GameEntityTypeHelper.GameEntityTypeID.MerchantID:
                    entity = CreateBuildingEntity(token);
                    break;
                case (int)GameEntityTypeHelper.GameEntityTypeID.PlayerStorageID:
                    entity = CreatePlayerStorageEntity(token);
                    break;
                case (int)GameEntityTypeHelper.GameEntityTypeID.AllianceID:
                    entity = CreateAllianceEntity(token);
                    break;
                default:
				    GGLog.LogError("Unknown entity type: " + token.Type, LogMessageType.GameEntitySystem);
				    break;
		    }
		    
		    return entity;
	    }

	    /// <summary>
	    /// Every type id other than the player one returns false, including the player base and
	    /// storage types.
	    /// </summary>
	    public override bool IsRootInventoryID(int type)
	    {
		    return type == (int) GameEntityTypeHelper.GameEntityTypeID.PlayerID;
	    }

        /// <summary>
        /// Alliance entities are built from the token alone, without the balancing model.
        /// </summary>
        private AllianceEntity CreateAllianceEntity(IGameEntityToken token)
        {
            return new AllianceEntity(token);
        }

        private PlayerEntity CreatePlayerEntity(IGameEntityToken token)
        {
            return new PlayerEntity(token, this.BalancingModel);
        }

        private UnitEntity CreateUnitEntity(IGameEntityToken token)
        {
            return new UnitEntity(token, this.BalancingModel);
        }

        private PlayerBaseEntity CreatePlayerBaseEntity(IGameEntityToken token)
        {
            return new PlayerBaseEntity(token, this.BalancingModel);
        }

        private BuildingEntity CreateBuildingEntity(IGameEntityToken token)
        {
            return new BuildingEntity(token, this.BalancingModel);
        }

        /// <summary>
        /// BalancingModel must be non-null here, because the PlayerStorageEntity constructor
        /// queries it at once.
        /// </summary>
        private PlayerStorageEntity CreatePlayerStorageEntity(IGameEntityToken token)
        {
            return new PlayerStorageEntity(token, this.BalancingModel);
        }
    }
}
