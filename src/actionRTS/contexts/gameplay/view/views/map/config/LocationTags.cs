namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.config
{
    /// <summary>
    /// Tag strings must match the Unity tag manager exactly or tag lookups fail.
    /// </summary>
    public static class LocationTags
    {
        // terrain mesh
        public const string Terrain = "Terrain"; // same name as in Unity tag settings
        
        // battle entities
        public const string Unit = "Unit";
        public const string Tower = "Tower";
        public const string Building = "Building";

        // MapIndicators
        public const string MoveTarget = "MoveTarget";
        
        //others
        public const string Decoration = "Decoration";
        public const string SpawnTile = "SpawnTile";

    }
}
