namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Answer to a repair start.
    /// </summary>
    public class StartRepairUnitConfirmVO : BaseRepairUnitConfirmVO
    {
    }
}
