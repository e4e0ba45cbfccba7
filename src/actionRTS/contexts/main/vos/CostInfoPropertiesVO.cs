namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// One resource price line: what is asked (Value) and how much of it the player lacks
    /// (MissingAmount, 0 when the player can pay it).
    /// </summary>
    public class CostInfoPropertiesVO
    {
        public int ResourceId { get; set; }

        public long Value { get; set; }

        public long MissingAmount { get; set; }

        public bool IsSufficient
        {
            get { return MissingAmount <= 0; }
        }

        public override string ToString()
        {
            return "Cost " + ResourceId + ": " + Value + " (missing " + MissingAmount + ")";
        }
    }
}
