/*
 * Holds string keys for scene parameter entries; every value matches its constant name except one.
 */
namespace com.elroria.actionRTS.contexts.main.model {
    public static class SceneModelParams {
        public const string MAP_ID = "MAP_ID";
        public const string SAGAMAP_LEVEL_ID = "SAGAMAP_LEVEL_ID";
        public const string BATTLE_DIFFICULTY = "BATTLE_DIFFICULTY";
        public const string BATTLE_ID = "BATTLE_ID";
        public const string BATTLE_TYPE = "BATTLE_TYPE";
        public const string HIDE_UI = "HIDE_UI";
        /// <summary>
        /// The stored key is MAP_LAYOUT_ID, without the PVE_ prefix the constant name carries, so
        /// searches for the string should use that form.
        /// </summary>
        public const string PVE_MAP_LAYOUT_ID = "MAP_LAYOUT_ID";
        public const string BUILDING_MAPPINGS = "BUILDING_MAPPINGS";
        public const string ALLOWED_UNIT_AMOUNT = "ALLOWED_UNIT_AMOUNT";
        public const string MESSAGE_ID = "MESSAGE_ID";
        public const string REPLAY_DATA = "REPLAY_DATA";
    }
}
