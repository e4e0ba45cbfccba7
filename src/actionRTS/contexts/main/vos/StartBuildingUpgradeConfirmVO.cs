namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Answer to an upgrade start; Slot is the slot of the upgraded building.
    /// </summary>
    public class StartBuildingUpgradeConfirmVO : BaseBuildingConstructionUpgradeVO
    {
    }
}
