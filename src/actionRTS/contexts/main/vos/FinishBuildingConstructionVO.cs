namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Request to end a running construction or upgrade, at its end time or paid instantly.
    /// </summary>
    public class FinishBuildingConstructionVO
    {
        public ServerEntityKey ItemId { get; set; }

        public bool IsInstant { get; set; }
    }
}
