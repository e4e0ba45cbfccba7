/*
 * Sets up dependency injection for the gameplay logic. Every gameplay signal is bound as a
 * singleton, so whoever dispatches a signal and whoever listens to it get the same instance. Four
 * commands are wired for every battle type. The rest of the signal-to-command wiring depends on
 * the battle type stored in the scene model's parameters. SetupCustomThings reads that battle type
 * from ISceneModel, so the scene model must already be bound and must be a SceneModel whose Params
 * hold a "BATTLE_TYPE" entry of type BattleType.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.view.signals;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.impl;
using com.elroria.actionRTS.strangeioc;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace com.elroria.actionRTS.contexts.gameplay.config
{
    public class GameplayLogicConfig : StrangeConfig
    {
        #region Config methods

        /// <summary>
        /// Binds each signal type once as a singleton. A command can then take a signal by
        /// injection and dispatch it, and listeners elsewhere receive that same object.
        /// </summary>
        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);
            injectionBinder.Bind<GetAllUnitModelsSignal>().ToSingleton();
            // Each Confirm signal is bound here, but no command is bound to it. Commands dispatch
            // it with their results, as AttackEnemyTargetCommand does with
            // AttackEnemyTargetConfirmSignal.
            injectionBinder.Bind<GetAllUnitModelsConfirmSignal>().ToSingleton();
            injectionBinder.Bind<UnitSelectedSignal>().ToSingleton();
            injectionBinder.Bind<UnitSelectedConfirmSignal>().ToSingleton();
            injectionBinder.Bind<ShowEnemyInfoSignal>().ToSingleton();
            injectionBinder.Bind<ShowEnemyInfoConfirmSignal>().ToSingleton();
            injectionBinder.Bind<CreateTargetSignal>().ToSingleton();
            injectionBinder.Bind<CreateTargetConfirmSignal>().ToSingleton();
            injectionBinder.Bind<SelectEnemyTargetSignal>().ToSingleton();
            injectionBinder.Bind<SelectEnemyTargetConfirmSignal>().ToSingleton();
            injectionBinder.Bind<AttackEnemyTargetSignal>().ToSingleton();
            injectionBinder.Bind<AttackEnemyTargetConfirmSignal>().ToSingleton();
            injectionBinder.Bind<MoveUnitSignal>().ToSingleton();
            injectionBinder.Bind<MoveUnitConfirmSignal>().ToSingleton();
            injectionBinder.Bind<CancelMoveUnitSignal>().ToSingleton();
            injectionBinder.Bind<CancelMoveUnitConfirmSignal>().ToSingleton();
            injectionBinder.Bind<RestartBattleSignal>().ToSingleton();
            injectionBinder.Bind<ExitBattleReplaySignal>().ToSingleton();
            injectionBinder.Bind<CommitBattleActionSignal>().ToSingleton();
            injectionBinder.Bind<CommitBattleActionConfirmSignal>().ToSingleton();
            injectionBinder.Bind<SpawnUnitSignal>().ToSingleton();
            injectionBinder.Bind<SpawnUnitConfirmSignal>().ToSingleton();
            injectionBinder.Bind<RetreatFromBattleSignal>().ToSingleton();
            injectionBinder.Bind<RetreatFromBattleConfirmSignal>().ToSingleton();
            injectionBinder.Bind<UpdateUnitPanelSignal>().ToSingleton();
            injectionBinder.Bind<UpdateUnitPanelConfirmSignal>().ToSingleton();
            injectionBinder.Bind<GetAllWeaponsThatCanShootUnitSignal>().ToSingleton();
            injectionBinder.Bind<GetAllWeaponsThatCanShootUnitConfirmSignal>().ToSingleton();
            injectionBinder.Bind<UseSupportToolSignal>().ToSingleton();
            injectionBinder.Bind<UseSupportToolConfirmSignal>().ToSingleton();
            injectionBinder.Bind<SupportToolSelectedSignal>().ToSingleton();
            injectionBinder.Bind<SupportToolSelectedConfirmSignal>().ToSingleton();
            injectionBinder.Bind<CreateSupportToolTargetSignal>().ToSingleton();
            injectionBinder.Bind<CreateSupportToolTargetConfirmSignal>().ToSingleton();
            // These two navigation event signals are bound as singletons only; no command is bound
            // to them in this class.
            injectionBinder.Bind<AttackEnemyNavigationEventSignal>().ToSingleton();
            injectionBinder.Bind<BattleDetailsOpenedNavigationEventSignal>().ToSingleton();
            injectionBinder.Bind<SetBattleShouldResetSignal>().ToSingleton();
            injectionBinder.Bind<TriggerFirstReplayActionSignal>().ToSingleton();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);

            // These four bindings hold for every battle type, replays included, because they are
            // made before the battle-type branch in SetupCustomThings.
            commandBinder.Bind<RestartBattleSignal>().To<controller.commands.RestartBattleCommand>();
            commandBinder.Bind<RetreatFromBattleSignal>().To<controller.commands.RetreatFromBattleCommand>();
            commandBinder.Bind<UpdateUnitPanelSignal>().To<controller.commands.UpdateUnitPanelCommand>();
            commandBinder.Bind<SetBattleShouldResetSignal>().To<controller.commands.SetBattleShouldResetCommand>();
        }

        protected override void SetupCustomThings(IInjectionBinder injectionBinder, ICommandBinder commandBinder)
        {
            // The `as` cast yields null for any ISceneModel that is not a SceneModel. The Params
            // access on the next line then fails, so the scene model bound here must be a
            // SceneModel.
            var sceneModel = injectionBinder.GetInstance<ISceneModel>() as SceneModel;
            // The value under "BATTLE_TYPE" is unboxed to BattleType. It decides which player and
            // replay commands exist for the rest of this context.
            var battleType = (BattleType) sceneModel.Params["BATTLE_TYPE"];
            // NONE is treated like Pvp, so a scene without an explicit battle type gets the full
            // interactive command set; a PvE battle is played the same way.
            if (battleType == BattleType.NONE || battleType == BattleType.Pvp || battleType == BattleType.Pve)
            {
                // Player input signals are wired only in this branch; in a replay, dispatching
                // them runs no command.
                commandBinder.Bind<CommitBattleActionSignal>().To<controller.commands.CommitBattleActionCommand>();
                // In interactive battles every player input signal gets its own command. These
                // signals only start logic once bound, so they have an effect only in the NONE,
                // Pvp and Pve branch.
                commandBinder.Bind<GetAllUnitModelsSignal>().To<controller.commands.GetAllUnitModelsCommand>();
                commandBinder.Bind<UnitSelectedSignal>().To<controller.commands.UnitSelectedCommand>();
                commandBinder.Bind<ShowEnemyInfoSignal>().To<controller.commands.ShowEnemyInfoCommand>();
                commandBinder.Bind<CreateTargetSignal>().To<controller.commands.CreateTargetCommand>();
                commandBinder.Bind<MoveUnitSignal>().To<controller.commands.MoveUnitCommand>();
                // Selecting an enemy target and attacking it are separate signals with separate
                // commands. AttackEnemyTargetCommand checks range and line of fire again itself,
                // because it does not rely on an earlier selection.
                commandBinder.Bind<SelectEnemyTargetSignal>()
                             .To<controller.commands.SelectEnemyTargetCommand>();
                commandBinder.Bind<AttackEnemyTargetSignal>().To<controller.commands.AttackEnemyTargetCommand>();
                commandBinder.Bind<CancelMoveUnitSignal>().To<controller.commands.CancelMoveUnitCommand>();
                commandBinder.Bind<SpawnUnitSignal>().To<controller.commands.SpawnUnitCommand>();
                commandBinder.Bind<GetAllWeaponsThatCanShootUnitSignal>()
                             .To<controller.commands.GetAllWeaponsThatCanShootUnitCommand>();
                commandBinder.Bind<UseSupportToolSignal>().To<controller.commands.UseSupportToolCommand>();
                commandBinder.Bind<SupportToolSelectedSignal>().To<controller.commands.SupportToolSelectedCommand>();
                commandBinder.Bind<CreateSupportToolTargetSignal>().To<controller.commands.CreateSupportToolTargetCommand>();
            }
            else if (battleType == BattleType.PvpReplay)
            {
                // In a PvP replay only the exit, first-action trigger, commit and
                // support-tool-target signals run commands. Any other player input signal
                // dispatched during a replay does nothing. A battle type outside both branches
                // gets only the four commands bound in SetupCommandBindings.
                commandBinder.Bind<ExitBattleReplaySignal>().To<controller.commands.ExitBattleReplayCommand>();
                commandBinder.Bind<TriggerFirstReplayActionSignal>().To<controller.commands.TriggerFirstReplayActionCommand>();
                
                // The same CommitBattleActionSignal is routed to a replay-specific command. Code
                // that dispatches a commit therefore works unchanged in both live and replay
                // battles.
                commandBinder.Bind<CommitBattleActionSignal>().To<controller.commands.ReplayCommitBattleActionCommand>();
                // CreateSupportToolTargetSignal goes to the same command in the interactive and
                // replay branches.
                commandBinder.Bind<CreateSupportToolTargetSignal>().To<controller.commands.CreateSupportToolTargetCommand>();
            }
        }

        #endregion
    }
}
