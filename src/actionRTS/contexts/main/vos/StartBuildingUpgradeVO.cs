namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Request to raise a building (base or defense) to its next level.
    /// </summary>
    public class StartBuildingUpgradeVO
    {
        public ServerEntityKey ItemId { get; set; }

        public bool IsInstant { get; set; }
    }
}
