/*
 * Signal carrying one achievement game event to its bound command.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.achievements.view.signals {
    public class AchievementGameEventSignal : Signal<AchievementsGameEvent> {
    }
}
