/*
 * Totals the saga map stars over all chapters and levels, both the maximum possible and the stars
 * earned, for normal and hard difficulty separately, and dispatches them in a SagaMapStarsInfoVO.
 */
using strange.extensions.command.impl;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.model.sagaMap;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
	public class GetSagaMapStarsInfoCommand : Command
	{
        [Inject]
        public SagaMapModel SagaMapModel { get; set; }

        [Inject]
        public GetSagaMapStarsInfoConfirmSignal GetSagaMapStarsInfoConfirmSignal { get; set; }
        
        public GetSagaMapStarsInfoCommand()
        {

        }

        public override void Execute()
        {
            SagaMapStarsInfoVO sagaMapStarsInfoVO = new SagaMapStarsInfoVO();
            for (int i = 0; i < SagaMapModel.SagaMapChapters.Count; i++)
            {
                SagaMapChapterModel chapterModel = SagaMapModel.SagaMapChapters[i];
                // Each level is worth three stars per difficulty, so a chapter with 5 levels adds
                // 15 to both maximums; empty chapters add 0.
                sagaMapStarsInfoVO.MaxNormalStars += chapterModel.SagaMapLevels.Count * 3;
                sagaMapStarsInfoVO.MaxHardStars += chapterModel.SagaMapLevels.Count * 3;
                for (int j = 0; j < chapterModel.SagaMapLevels.Count; j++)
                {
                    SagaMapLevelModel mapLevelModel = chapterModel.SagaMapLevels[j];
                    // Indexes EarnedStars directly, so every level is expected to have entries for
                    // both NORMAL and HARD.
                    sagaMapStarsInfoVO.CurrentNormalStars += mapLevelModel.EarnedStars[contexts.gameplay.enums.BattleDifficulty.NORMAL];
                    sagaMapStarsInfoVO.CurrentHardStars += mapLevelModel.EarnedStars[contexts.gameplay.enums.BattleDifficulty.HARD];
                }
            }

            GetSagaMapStarsInfoConfirmSignal.Dispatch(sagaMapStarsInfoVO);
        }
	}
}
