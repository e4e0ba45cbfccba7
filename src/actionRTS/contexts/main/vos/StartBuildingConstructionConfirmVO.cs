namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Answer to a construction start; Slot holds the slot as the server synced it.
    /// </summary>
    public class StartBuildingConstructionConfirmVO : BaseBuildingConstructionUpgradeVO
    {
    }
}
