namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Answer to finishing a repair.
    /// </summary>
    public class FinishRepairUnitConfirmVO : BaseRepairUnitConfirmVO
    {
    }
}
