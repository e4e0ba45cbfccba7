namespace com.elroria.actionRTS.contexts.defense.view.enums
{
    /// <summary>
    /// What the defense editor is doing: idle, showing an item's context menu, placing a storage
    /// item, or moving a placed item.
    /// </summary>
    public enum DefenseState
    {
        Default,
        ContextMenu,
        Placing,
        Moving
    }
}
