/*
 * Precondition that checks whether the scene that finished loading belongs to a given saga map
 * level. The level comes directly from the scene parameters when present. Otherwise it comes from
 * the unfinished battle log looked up by the battle id parameter.
 */
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model.sagaMap;
using com.elroria.actionRTS.contexts.main.model.localData;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    public class PreConditionLevelLoaded : IPreConditionValidator
    {
        private readonly ISceneModel SceneModel;
        private readonly int LevelID;
        private readonly IBattleLogService BattleLogService;
        public PreConditionLevelLoaded(int levelId, ISceneModel model, IBattleLogService battleLog)
        {
            LevelID = levelId;
            SceneModel = model;
            BattleLogService = battleLog;
            Target = null;
        }

        public object Target { get; private set; }

        /// <summary>
        /// Checks if the level we're currently loading is the correct level
        /// </summary>
        public bool Validate()
        {
            // Fails while the scene is still loading, so it turns true only after loading
            // completes.
            if (SceneModel == null || SceneModel.IsLoading)
            {
                return false;
            }

            object sagaMapLevelId;
            // When the level id parameter exists it alone decides; the battle id path is tried
            // only when it is absent.
            if (SceneModel.Params.TryGetValue("SAGAMAP_LEVEL_ID", out sagaMapLevelId))
            {
                // Parameters are stored as objects, so the value is unboxed and must hold an int.
                if ((int)sagaMapLevelId == LevelID)
                {
                    return true;
                }
            }
            else
            {
                object battleId;
                if (SceneModel.Params.TryGetValue("BATTLE_ID", out battleId))
                {
                    // Reads the saga map level id from the stored unfinished battle with that id.
                    BattleLogLocalData loadedBattle = BattleLogService.LoadUnfinishedBattle((int)battleId);
                    if (loadedBattle.SagaMapLevelId == LevelID)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
