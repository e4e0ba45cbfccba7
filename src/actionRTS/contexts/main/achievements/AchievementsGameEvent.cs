/*
 * Game events used as the key when asking the achievements service for the achievements of an
 * event.
 */
namespace com.elroria.actionRTS.contexts.main.achievements {
    public enum AchievementsGameEvent {
        PlayerLevelUp,
        ResourcesChanged,
        BraveryPointsChanged,
        PveBattleSynced,
    }
}
