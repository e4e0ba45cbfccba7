namespace com.elroria.actionRTS.contexts.gameplay.enums
{
    /// <summary>
    /// The groups a map keeps its visible objects in.
    /// </summary>
    public enum VisualComponentType
    {
        Invalid,
        Tower,
        Unit,
        Building,
        RatingObject,
        Blocker,
        Decoration,
        Booster
    }
}
