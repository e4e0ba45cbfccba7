namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Request to start repairing one unit.
    /// </summary>
    public class StartRepairUnitVO
    {
        public ServerEntityKey ModelUniqueId { get; set; }
    }
}
