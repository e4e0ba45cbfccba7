using System;
using com.elroria.gameEntity.signals;

namespace com.elroria.gameEntity.model.items.components
{
    /// <summary>
    /// Grows a property over time: the interval property holds the amount gained per hour, and on
    /// every tick of the per-second signal a 3600th of it is added to the target, within the
    /// target's limits.
    /// </summary>
    public class Interval : IDisposable
    {
        public const double SecondsPerInterval = 3600;

        private readonly Inventory inventory;
        private GameEntityUpdateIntervalBuffsSignal signal;

        public Interval(int targetPropertyId, int intervalPropertyId, Inventory inventory, GameEntityUpdateIntervalBuffsSignal signal)
        {
            TargetPropertyId = targetPropertyId;
            IntervalPropertyId = intervalPropertyId;
            this.inventory = inventory;
            this.signal = signal;
            if (signal != null)
            {
                signal.AddListener(Tick);
            }
        }

        public int TargetPropertyId { get; private set; }
        public int IntervalPropertyId { get; private set; }

        /// <summary>
        /// One second passed. Does nothing once the target is at its limit.
        /// </summary>
        public void Tick()
        {
            if (!inventory.HasItem(TargetPropertyId) || !inventory.HasItem(IntervalPropertyId) || inventory.IsMaxed(TargetPropertyId))
            {
                return;
            }
            double perSecond = inventory.GetValue(IntervalPropertyId) / SecondsPerInterval;
            if (perSecond != 0)
            {
                inventory.AddValue(TargetPropertyId, perSecond);
            }
        }

        public void Dispose()
        {
            if (signal != null)
            {
                signal.RemoveListener(Tick);
                signal = null;
            }
        }
    }
}
