using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.achievements.model;

namespace com.elroria.actionRTS.contexts.main.achievements.controller.services {
    /// <summary>
    /// Matches achievements to game events.
    /// </summary>
    public interface IAchievementsService {
        /// <summary>
        /// To be called when all models are initialised and context setup is complete
        /// </summary>
        void Init();
        
        List<AchievementModel> GetAchievementsForGameEvent(AchievementsGameEvent achievementsGameEvent);

        /// <summary>
        /// Removes the achievement so it is no longer returned for events.
        /// </summary>
        void RemoveAchievement(string activeAchievementId);
    }
}
