/*
 * Wires the client's server requests. SetupBindings registers each request signal together with
 * its Confirm counterpart as cross-context singletons. SetupCommandBindings maps every request
 * signal to a server command, so dispatching a request runs that command. The Confirm signals get
 * no command and only reach listeners added to their shared instances. The defense, battle-sync,
 * server-time and replay groups follow the same pattern, except that the three battle-sync
 * requests share one BattleSyncConfirmSignal and DefenseStorageChangedSignal stands alone without
 * a request.
 */
#region using

using com.elroria.actionRTS.contexts.gameplay.controller.commands.network;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.commands;
using com.elroria.actionRTS.contexts.main.controller.commands.network;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.strangeioc;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using com.elroria.actionRTS.contexts.defense.view.signals.network;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.controller.commands.network;
using com.elroria.actionRTS.contexts.main.startup.commands;

#endregion using

namespace com.elroria.actionRTS.contexts.main.config
{
    internal class MainContextServerCommandsConfig : StrangeConfig
    {
        public MainContextServerCommandsConfig()
        {
        }

#region Config Bindings

        /// <summary>
        /// Request and Confirm types are bound side by side in pairs. Injecting either one anywhere
        /// returns the same instance that SetupCommandBindings or a listener is attached to.
        /// </summary>
        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            // Keeps StrangeConfig's own bindings ahead of the ones added here.
            base.SetupBindings(injectionBinder);

            // The pair pattern starts here: UnlockSlotSignal runs UnlockSlotServerCommand, while
            // UnlockSlotConfirmSignal is only bound and carries no command.
            injectionBinder.Bind<UnlockSlotSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UnlockSlotConfirmSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<StartBuildingConstructionSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<StartBuildingConstructionConfirmSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<FinishBuildingConstructionSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<FinishBuildingConstructionConfirmSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<StartBuildingUpgradeSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<StartBuildingUpgradeConfirmSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<CollectResourcesSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CollectResourcesConfirmSignal>().ToSingleton().CrossContext();

            // The request type's name differs from its command's name: this signal maps to
            // BuyMissingResourcesForHcServerCommand below.
            injectionBinder.Bind<BuyMissingResourcesForHardCurrencySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BuyMissingResourcesForHardCurrencyConfirmSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<BuyConsumableSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BuyConsumableConfirmSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<EquipConsumableSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<EquipConsumableConfirmSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<UnequipConsumableSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UnequipConsumableConfirmSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<DeleteConsumableSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<DeleteConsumableConfirmSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<DemolishBuildingSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<DemolishBuildingConfirmSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<StartRepairUnitSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<StartRepairUnitConfirmSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<FinishRepairUnitSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<FinishRepairUnitConfirmSignal>().ToSingleton().CrossContext();

            // RepairAllUnitsSignal is a separate request from the per-unit StartRepairUnitSignal
            // and FinishRepairUnitSignal, each with its own command and Confirm signal.
            injectionBinder.Bind<RepairAllUnitsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RepairAllUnitsConfirmSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<CollectQuestRewardsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CollectQuestRewardsConfirmSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<DeleteMessagesSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<DeleteMessagesConfirmSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<GetBattleLogMessageInfoSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetBattleLogMessageInfoConfirmSignal>().ToSingleton().CrossContext();

            // GetPlayerDefenseInfoSignal maps below to GetPlayerDefenseInfoCommand, which has no
            // ServerCommand suffix unlike its neighbours.
            injectionBinder.Bind<GetPlayerDefenseInfoSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetPlayerDefenseInfoConfirmSignal>().ToSingleton().CrossContext();

            // DefenseStorageChangedSignal has no Confirm partner and no command mapping. It works
            // only as a cross-context notification for listeners.
            injectionBinder.Bind<DefenseStorageChangedSignal>().ToSingleton().CrossContext();

            //DEFENSE
            injectionBinder.Bind<FinishItemUpgradeSignal>().ToSingleton().CrossContext();
            // FinishItemUpgradeConfirmSignal is the only Confirm signal in the DEFENSE group and,
            // like the others, has no command.
            injectionBinder.Bind<FinishItemUpgradeConfirmSignal>().ToSingleton().CrossContext();

            //GAMEPLAY
            injectionBinder.Bind<PveBattleSyncSignal>().ToSingleton().CrossContext();
            // The PvE, PvP and PvP replay sync requests each get their own command but share the
            // single BattleSyncConfirmSignal bound next. A listener on that signal hears
            // confirmations for all three kinds of sync.
            injectionBinder.Bind<PvpBattleSyncSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpBattleReplaySyncSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BattleSyncConfirmSignal>().ToSingleton().CrossContext();

            //GET_SERVER_TIME
            injectionBinder.Bind<ServerTimeNetworkSignal>().ToSingleton().CrossContext();
            // ServerTimeNetworkSignal is the request and ServerTimeConfirmSignal the reply. Only
            // the request is mapped, to GetServerTimeServerCommand.
            injectionBinder.Bind<ServerTimeConfirmSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<StartBattleReplaySignal>().ToSingleton().CrossContext();
            // StartBattleReplaySignal is mapped below to StartBattleReplayServerCommand; its
            // Confirm signal only reaches listeners.
            injectionBinder.Bind<StartBattleReplayConfirmSignal>().ToSingleton().CrossContext();
        }

#endregion Config Bindings

#region Config Commands

        /// <summary>
        /// Every request signal bound above gets exactly one command here and no Confirm signal
        /// gets one. Adding a new server call means binding both signals above and mapping only the
        /// request here.
        /// </summary>
        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            // Base command mappings are kept before this context's own are added.
            base.SetupCommandBindings(commandBinder);

            commandBinder.Bind<UnlockSlotSignal>().To<UnlockSlotServerCommand>();
            commandBinder.Bind<StartBuildingConstructionSignal>().To<StartBuildingConstructionServerCommand>();
            commandBinder.Bind<FinishBuildingConstructionSignal>().To<FinishBuildingConstructionServerCommand>();
            commandBinder.Bind<StartBuildingUpgradeSignal>().To<StartBuildingUpgradeServerCommand>();
            commandBinder.Bind<CollectResourcesSignal>().To<CollectResourcesServerCommand>();
            // Maps the hard-currency purchase request to BuyMissingResourcesForHcServerCommand.
            commandBinder.Bind<BuyMissingResourcesForHardCurrencySignal>().To<BuyMissingResourcesForHcServerCommand>();
            commandBinder.Bind<BuyConsumableSignal>().To<BuyConsumableServerCommand>();
            commandBinder.Bind<EquipConsumableSignal>().To<EquipConsumableServerCommand>();
            commandBinder.Bind<UnequipConsumableSignal>().To<UnequipConsumableServerCommand>();
            commandBinder.Bind<DeleteConsumableSignal>().To<DeleteConsumableServerCommand>();
            commandBinder.Bind<DemolishBuildingSignal>().To<DemolishBuildingServerCommand>();
            commandBinder.Bind<StartRepairUnitSignal>().To<StartRepairUnitServerCommand>();
            commandBinder.Bind<FinishRepairUnitSignal>().To<FinishRepairUnitServerCommand>();
            commandBinder.Bind<RepairAllUnitsSignal>().To<RepairAllUnitsServerCommand>();
            commandBinder.Bind<CollectQuestRewardsSignal>().To<CollectQuestRewardsServerCommand>();
            commandBinder.Bind<DeleteMessagesSignal>().To<DeleteMessagesServerCommand>();
            commandBinder.Bind<GetBattleLogMessageInfoSignal>().To<GetBattleLogMessageInfoServerCommand>();
            // Unlike the other mappings here, the target is GetPlayerDefenseInfoCommand rather
            // than a ServerCommand type.
            commandBinder.Bind<GetPlayerDefenseInfoSignal>().To<GetPlayerDefenseInfoCommand>();

            //DEFENSE
            commandBinder.Bind<FinishItemUpgradeSignal>().To<FinishItemUpgradeServerCommand>();

            //GAMEPLAY
            commandBinder.Bind<PveBattleSyncSignal>().To<PveBattleSyncServerCommand>();
            // The PvP and replay syncs run separate commands even though both confirm through
            // BattleSyncConfirmSignal.
            commandBinder.Bind<PvpBattleSyncSignal>().To<PvpBattleSyncServerCommand>();
            commandBinder.Bind<PvpBattleReplaySyncSignal>().To<PvpBattleReplaySyncServerCommand>();

            // The server-time request runs GetServerTimeServerCommand; ServerTimeConfirmSignal
            // stays unmapped.
            commandBinder.Bind<ServerTimeNetworkSignal>().To<GetServerTimeServerCommand>();

            // The last mapping; StartBattleReplayConfirmSignal, like every Confirm signal here,
            // has no command.
            commandBinder.Bind<StartBattleReplaySignal>().To<StartBattleReplayServerCommand>();
        }

#endregion Config Commands
    }
}
