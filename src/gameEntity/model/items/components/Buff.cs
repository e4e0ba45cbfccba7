using System.Diagnostics;

namespace com.elroria.gameEntity.model.items.components
{
    /// <summary>
    /// A change of one property (TargetItemId) caused by a source item. The same Buff object is
    /// shared by an entity and the children it cascades to, so it is never changed after it has
    /// been added. StartsInSeconds and EndingInSeconds count from the moment the buff was made; an
    /// EndingInSeconds of 0 or less means it never ends.
    /// </summary>
    public class Buff
    {
        private static readonly Stopwatch clock = Stopwatch.StartNew();

        public Buff()
        {
            CreatedAt = Now;
        }

        /// <summary>
        /// Seconds since the first buff was made; the common clock of all buffs.
        /// </summary>
        public static double Now
        {
            get { return clock.Elapsed.TotalSeconds; }
        }

        public int BuffId { get; set; }
        public int CalculationPosition { get; set; }
        public double Value { get; set; }
        public long StartsInSeconds { get; set; }
        public long EndingInSeconds { get; set; }
        public int TargetItemId { get; set; }
        public int SourceItemId { get; set; }
        public string SourceName { get; set; }
        public double CreatedAt { get; set; }

        public bool HasStarted(double now)
        {
            return now - CreatedAt >= StartsInSeconds;
        }

        public bool HasEnded(double now)
        {
            return EndingInSeconds > 0 && now - CreatedAt >= EndingInSeconds;
        }

        /// <summary>
        /// Buffs are equal when they do the same thing: same source, target, position and value.
        /// The id is left out, because a buff the client applied gets a local id and the server's
        /// copy of it another one.
        /// </summary>
        public override bool Equals(object obj)
        {
            Buff other = obj as Buff;
            if (other == null)
            {
                return false;
            }
            return other.SourceItemId == SourceItemId && other.TargetItemId == TargetItemId
                && other.CalculationPosition == CalculationPosition && other.Value.Equals(Value);
        }

        public override int GetHashCode()
        {
            return ((SourceItemId * 397) ^ TargetItemId) * 31 + CalculationPosition;
        }

        public override string ToString()
        {
            return "Buff " + BuffId + " from " + SourceName + " (" + SourceItemId + ") on " + TargetItemId
                + ": " + Value + " at position " + CalculationPosition;
        }
    }
}
