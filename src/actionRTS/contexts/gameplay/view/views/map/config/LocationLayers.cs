namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.config
{
    /// <summary>
    /// Values must match the layer and tag names in the Unity project settings.
    /// </summary>
    public static class LocationLayers
    {
        // terrain mesh
        public const string Terrain = "Terrain"; // same name as in Unity layer settings
    }
}
