/*
 * Builds achievement models from a list of Google Play achievement id strings.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.achievements.model;

namespace com.elroria.actionRTS.contexts.main.achievements.controller {
    public interface IAchievementsLoader {
        List<AchievementModel> CreateAchievementModels(List<string> googlePlayAchievementIds);
    }
}
