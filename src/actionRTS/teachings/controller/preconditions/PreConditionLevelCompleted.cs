/*
 * Precondition that treats a level as completed when some unlocked saga map level names it as its
 * required level. It scans every chapter and level of the saga map model.
 */
using com.elroria.actionRTS.contexts.main.model.sagaMap;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    public class PreConditionLevelCompleted : IPreConditionValidator
    {
        private readonly int LevelID;
        private readonly SagaMapModel SagaMapModel;

        public PreConditionLevelCompleted(int levelId, SagaMapModel sagaMapModel)
        {
            SagaMapModel = sagaMapModel;
            LevelID = levelId;
            Target = null;
        }

        public object Target { get; private set; }

        /// <summary>
        /// Checks if level we're trying to validate is no longer active (has been finished)
        /// </summary>
        public bool Validate()
        {
            // An unlocked level that requires LevelID shows that LevelID was finished. If no level
            // requires LevelID at all, this returns false even after completion.
            for (int i = 0; i < SagaMapModel.SagaMapChapters.Count; ++i)
            {
                SagaMapChapterModel chapterModel = SagaMapModel.SagaMapChapters[i];
                for (int j = 0; j < chapterModel.SagaMapLevels.Count; ++j)
                {
                    SagaMapLevelModel levelModel = chapterModel.SagaMapLevels[j];

                    if (levelModel.IsUnlocked && levelModel.RequiredLevel != null && levelModel.RequiredLevel.ID == LevelID)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
