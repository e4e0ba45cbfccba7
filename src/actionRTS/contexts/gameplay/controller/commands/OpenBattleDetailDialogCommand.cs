/*
 * Opens the battle result dialog. The dialog combines data from the sync reply with the local
 * battle model and star count, and it is forced to the foreground.
 */
namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    using com.elroria.actionRTS.contexts.gameplay.enums;
    using com.elroria.actionRTS.contexts.gameplay.controller.services;
    using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
    using com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos;
    using com.elroria.actionRTS.contexts.main.model;
    using com.elroria.actionRTS.ui;
    using com.elroria.actionRTS.ui.enums;
    using com.elroria.actionRTS.ui.signals;
    using com.elroria.actionRTS.ui.vos;
    using strange.extensions.command.impl;

    public class OpenBattleDetailDialogCommand : Command
    {
        [Inject]
        public IBattleService BattleService { get; set; }

        [Inject]
        public BattleSyncConfirmVo BattleSyncVo { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        [Inject]
        public ISceneModel SceneModel { get; set; }

        public override void Execute()
        {
            // The sync reply's state is used unless it is UnsyncedBattle, in which case the
            // locally computed state is used.
            BattleState battleState = BattleSyncVo.BattleState;
            if (battleState == BattleState.UnsyncedBattle)
            {
                battleState = BattleService.GetBattleState();
            }

            BattleDetailDialogPropertiesVO openDialogVo = new BattleDetailDialogPropertiesVO()
            {
                BattleState = battleState,
                BattleType = BattleService.BattleModel.Type,
                Difficulty = BattleService.BattleModel.Difficulty,
                Rewards = BattleSyncVo.Rewards,
                StarsCollected = BattleService.GetNumberOfStarsCollected(),
                LootBoxes = BattleSyncVo.LootBoxes,
                Units = BattleSyncVo.Units,
                IsLoggedIn = BattleSyncVo.IsLoggedIn
            };

            // The dialog is requested with ForceForeground priority.
            OpenDialogSignal.Dispatch(
                new OpenDialogVO(new ScreenIdentifier("BattleResultDialog", "Default"), openDialogVo),
                DialogPriority.ForceForeground);
        }
    }
}
