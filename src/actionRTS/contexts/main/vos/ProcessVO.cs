using com.elroria.actionRTS.contexts.main.enums;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// One running timed job (construction, upgrade, unit repair, ...). FinishingTimeInFuture is on
    /// the Time.realtimeSinceStartup clock; TotalTime is the job's full duration in seconds.
    /// </summary>
    public class ProcessVO
    {
        public ProcessType Type { get; set; }

        /// <summary>
        /// Key of the building, item or unit the job runs on.
        /// </summary>
        public ServerEntityKey UnitEntityKey { get; set; }

        /// <summary>
        /// Localization key of the job's name.
        /// </summary>
        public string Name { get; set; }

        public float FinishingTimeInFuture { get; set; }

        public float TotalTime { get; set; }

        public float RemainingTime
        {
            get { return Mathf.Max(0f, FinishingTimeInFuture - Time.realtimeSinceStartup); }
        }

        public bool IsFinished
        {
            get { return RemainingTime <= 0f; }
        }

        public override string ToString()
        {
            return Type + " " + Name + " (" + RemainingTime + "s left)";
        }
    }
}
