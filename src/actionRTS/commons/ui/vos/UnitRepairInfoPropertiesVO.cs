using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.ui.vos;
using UnityEngine;

namespace com.elroria.actionRTS.commons.ui.vos
{
    // Used in every usage context, whenever a UnitRepair Panel is needed.
    // The barracks repair panel; The unit repair panel; The unit repair popup (if the unit is damaged)
    // If new propeties are needed that are just used in a specific context, inherit from this class and add the new properties there.

    public class UnitRepairInfoPropertiesVO : IScreenPropertiesVO
    {
        /// <summary>
        /// A value of -1 and the name "Unknown" mean the field has not been filled in yet.
        /// </summary>
        public UnitRepairInfoPropertiesVO()
        {
            UnitLevelId = -1;
            UnitLevel = -1;

            UnitName = "Unknown";
            BuildingName = "Unknown";
            UnlockLevel = -1;
            HealthPoints = -1;
            MaxHealthPoints = -1;
            SteelCost = -1;

            RepairTime = -1;
            RepairFinishingTimeInFuture = -1;
            InstantFinishCost = -1;

            HasRequiredBuilding = false;
            HasRequiredLevel = false;

            IsRepairing = false;
        }

        /// <summary>
        /// used to identify the unit, is possibly set later on.
        /// </summary>
        public ServerEntityKey ModelUniqueId { get; set; }

        public int UnitId { get; set; }

        /// <summary>
        /// the current level of the unit.
        /// </summary>
        public int UnitLevelId { get; set; }

        public int UnitLevel { get; set; }

        public string UnitName { get; set; }

        public string UnitAssetName { get; set; }

        public string BuildingName { get; set; }

        public int UnlockLevel { get; set; }

        public long HealthPoints { get; set; }

        public long MaxHealthPoints { get; set; }

        public long SteelCost { get; set; }

        public float RepairTime { get; set; }

        public float RepairFinishingTimeInFuture { get; set; }

        /// <summary>
        /// dynamic information, updated when a unit repair dialog is opened.
        /// </summary>
        public long InstantFinishCost { get; set; }

        public bool HasRequiredBuilding { get; set; }

        /// <summary>
        /// TownCenter Level or Army Camp Level
        /// </summary>
        public bool HasRequiredLevel { get; set; }

        /// <summary>
        /// indicates either if a unit is repairing (queued) or not (unit is healthy or waiting in the queue).
        /// </summary>
        public bool IsRepairing { get; set; }

        /// <summary>
        /// indicates either if a unit is damaged or not, considering a unit that is actively being repaired as damaged.
        /// </summary>
        public bool IsDamaged
        {
            get
            {
                // With the -1 defaults both sides are equal, so an unfilled object counts as not
                // damaged and as repaired.
                return HealthPoints < MaxHealthPoints;
            }

        }

        public bool IsRepaired
        {
            get
            {
                // Always the opposite of IsDamaged.
                return HealthPoints >= MaxHealthPoints;
            }

        }

        /// <summary>
        /// Seconds of repair left, never below 0.
        /// </summary>
        public float RepairSecondsToFinish
        {
            get
            {
                // RepairFinishingTimeInFuture must be on the same clock as realtimeSinceStartup;
                // for example, finishing at 130 with the clock at 100 gives 30.
                float realTime = Time.realtimeSinceStartup;
                return Mathf.Max(0.0f, RepairFinishingTimeInFuture - realTime);
            }
        }

    }
}
