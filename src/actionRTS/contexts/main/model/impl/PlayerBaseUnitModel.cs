/*
 * Wraps an optional UnitEntity and exposes its level, key, repair state and hit points. Each
 * getter guards against a missing entity by returning a neutral value instead of throwing.
 */
using com.elroria.actionRTS.entities;
using com.elroria.gameEntity.model;

namespace com.elroria.actionRTS.contexts.main.model.impl
{
    public class PlayerBaseUnitModel : IPlayerBaseUnitModel
    {
        public string AssetName { get; set; }

        public UnitEntity UnitEntity { get; set; }

        public int UnitId { get; set; }

        /// <summary>
        /// -1 marks that no entity is attached, which keeps it apart from any real balancing level
        /// id.
        /// </summary>
        public int UnitLevelId
        {
            get
            {
                if (UnitEntity == null)
                {
                    return -1;
                }

                return UnitEntity.BalancingLevelID;
            }
        }

        /// <summary>
        /// A new key is built from the entity's own token and its parent token on every read.
        /// Without an entity, default(ServerEntityKey) is returned.
        /// </summary>
        public ServerEntityKey EntityKey
        {
            get
            {
                if (UnitEntity != null)
                {
                    return new ServerEntityKey(UnitEntity.GameEntityToken, UnitEntity.ParentEntityToken);
                }
                return default(ServerEntityKey);
            }
        }

        public float RepairFinishingTimeInFuture
        {
            get
            {
                if (UnitEntity == null)
                {
                    return 0;
                }

                return UnitEntity.RepairFinishingTimeInFuture;
            }
        }

        public float RepairSecondsToFinish
        {
            get
            {
                if (UnitEntity == null)
                {
                    return 0;
                }

                return UnitEntity.RepairSecondsToFinish;
            }
        }

        public bool IsRepairing
        {
            get
            {
                if (UnitEntity == null)
                {
                    return false;
                }

                return UnitEntity.IsRepairing;
            }
        }

        public int HealthPoints
        {
            get
            {
                // Reads the integer value stored under a fixed property id. An absent entity
                // yields 0 rather than an error.
                return UnitEntity != null ? UnitEntity.GetIntValue(101003016) : 0;
            }
        }

        public int MaxHealthPoints
        {
            get
            {
                // Same lookup as HealthPoints with another fixed id, so with no entity both read
                // 0.
                return UnitEntity != null ? UnitEntity.GetIntValue(101003006) : 0;
            }
        }

        public IGameEntityToken EntityToken
        {
            get
            {
                return UnitEntity != null ? UnitEntity.GameEntityToken : null;
            }
        }
    }
}
