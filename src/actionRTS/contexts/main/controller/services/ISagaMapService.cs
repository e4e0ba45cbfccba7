/*
 * Declares saga map level storage and lookups by level id: level models, map numbers per battle
 * difficulty, level info VOs and earned stars per difficulty.
 */
using com.elroria.actionRTS.contexts.main.model.sagaMap;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;

namespace com.elroria.actionRTS.contexts.main.controller.services {
    public interface ISagaMapService {

        void Init();

        SagaMapLevelModel GetSagaMapLevel(int sagaMapLevelId);

        int GetMapNumber(int sagaMapLevelId, BattleDifficulty difficulty);

        void SaveSagaMapLevel(SagaMapLevelModel level);

        void LockAllLevels();

        SagaMapLevelInfoVO GetSagaMapLevelInfoFromLevelId(int levelId);

        /// <summary>
        /// Stars are passed separately for normal and hard difficulty.
        /// </summary>
        void UpdateEarnedStars(int levelId, int earnedStarsNormal, int earnedStarsHard);
    }
}
