namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Request to end a unit's repair, at its end time or paid instantly.
    /// </summary>
    public class FinishRepairUnitVO
    {
        public ServerEntityKey UnitEntityKey { get; set; }

        public bool IsInstant { get; set; }
    }
}
