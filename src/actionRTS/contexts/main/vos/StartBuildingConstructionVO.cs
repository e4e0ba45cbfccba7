namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Request to put a building of the given balancing level on an empty slot.
    /// </summary>
    public class StartBuildingConstructionVO
    {
        public int SlotID { get; set; }

        public int BuildingLevelID { get; set; }

        public bool IsInstant { get; set; }
    }
}
