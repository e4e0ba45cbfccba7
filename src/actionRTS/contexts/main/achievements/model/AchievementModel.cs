/*
 * Base for one achievement: an id set by the subclass, the list of game events that should prompt
 * a check, and a check that reports whether the goal is now met.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.achievements.model {
    public abstract class AchievementModel {
        public string Id { get; protected set; }

        private List<AchievementsGameEvent> triggers = new List<AchievementsGameEvent>();
        public List<AchievementsGameEvent> Triggers {
            get { return triggers; }
            protected set { triggers = value; }
        }

        protected AchievementModel() {
        }

        public abstract bool TriggerCompletionCheck();
    }
}
