namespace com.elroria.actionRTS.contexts.defense.view.views.map
{
    /// <summary>
    /// Which firing ranges the defense map shows: none, the ranges against land units (with
    /// shadowing) or those against air units.
    /// </summary>
    public enum ShootingRangeType
    {
        None,
        Land,
        Air
    }
}
