/*
 * Precondition that scans every chapter and level of the saga map. It passes when a level whose
 * required level is LevelID is still locked.
 */
using com.elroria.actionRTS.contexts.main.model.sagaMap;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    public class PreConditionLevelLocked : IPreConditionValidator
    {
        private readonly int LevelID;
        private readonly SagaMapModel SagaMapModel;

        public PreConditionLevelLocked(int levelId, SagaMapModel sagaMapModel)
        {
            SagaMapModel = sagaMapModel;
            LevelID = levelId;
            Target = null;
        }


        /// <summary>
        /// Never set beyond null.
        /// </summary>
        public object Target { get; private set; }

        /// <summary>
        /// Checks if the level with given ID is locked.
        /// </summary>
        public bool Validate()
        {
            for (int i = 0; i < SagaMapModel.SagaMapChapters.Count; ++i)
            {
                SagaMapChapterModel chapterModel = SagaMapModel.SagaMapChapters[i];
                for (int j = 0; j < chapterModel.SagaMapLevels.Count; ++j)
                {
                    SagaMapLevelModel levelModel = chapterModel.SagaMapLevels[j];

                    // Same required-level match as PreConditionLevelCompleted, but with IsUnlocked
                    // negated. A LevelID that no level requires yields false.
                    if (levelModel.RequiredLevel != null && levelModel.RequiredLevel.ID == LevelID && !levelModel.IsUnlocked)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
