/*
 * Exposes a unit's health, experience and repair timing. Health and experience are read from the
 * entity's int values under fixed ids, and the repair countdown is measured against Unity's
 * realtimeSinceStartup clock.
 */
using com.elroria.gameEntity;
using com.elroria.gameEntity.model;
using UnityEngine;

namespace com.elroria.actionRTS.entities
{
    public class UnitEntity : AGameEntity
    {
        public UnitEntity(IGameEntityToken gameEntityToken, BalancingModel balancingModel) : base(gameEntityToken)
        {
        }
        
        public int BalancingLevelID { get; set; }
        
        public float RepairFinishingTimeInFuture { get; set; }
        
        public bool IsRepairing { get; set; }
        
        /// <summary>
        /// With a finish time of 130 and realtimeSinceStartup at 100 this gives 30. It turns
        /// negative once the finish time has passed, so RepairFinishingTimeInFuture must be set on
        /// the same clock.
        /// </summary>
        public float RepairSecondsToFinish
        {
            get
            {
                float realtimeSinceStartup = Time.realtimeSinceStartup;
                float finishingTimeDiffToNow = RepairFinishingTimeInFuture - realtimeSinceStartup;

                return finishingTimeDiffToNow;
            }
        }

        public bool IsDamaged
        {
            get
            {
                int currentHealthPoints = GetCurrentHealthPoints();
                int maxHealthPoints = GetMaxHealthPoints();
                
                return currentHealthPoints < maxHealthPoints;
            }
        }

        /// <summary>
        /// EntityModelConverter reads this same id to fill UnitModel.HealthPoints.
        /// </summary>
        public int GetCurrentHealthPoints()
        {
            return GetIntValue(101003016);
        }
        
        public int GetExpPoints()
        {
            return GetIntValue(101003002);
        }

        public int GetMaxHealthPoints()
        {
            return GetIntValue(101003006);
        }
    }
}
