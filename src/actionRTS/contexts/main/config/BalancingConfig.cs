/*
 * Registers the services, models and signals for the saga map, player base, defense, support
 * tools, quests, inbox, prime time and running processes, so that every context can inject them.
 * It then maps six request signals to the commands that answer them. SetupBindings makes each
 * interface resolve to one shared implementation instance. SetupCommandBindings ties a command to
 * each request signal, so dispatching GetSagaMapInfoSignal, for example, creates and runs
 * GetSagaMapInfoCommand. Each request signal has a matching confirm signal, which is only made
 * injectable here and gets no command.
 */
namespace com.elroria.actionRTS.contexts.main.config
{
    using com.elroria.actionRTS.contexts.main.controller.commands;
    using com.elroria.actionRTS.contexts.main.controller.services;
    using com.elroria.actionRTS.contexts.main.controller.services.impl;
    using com.elroria.actionRTS.contexts.main.controller.signals;
    using com.elroria.actionRTS.contexts.main.model.defense.impl;
    using com.elroria.actionRTS.contexts.main.model.inbox;
    using com.elroria.actionRTS.contexts.main.model.playerBase.impl;
    using com.elroria.actionRTS.contexts.main.model.quests;
    using com.elroria.actionRTS.contexts.main.model.sagaMap;
    using com.elroria.actionRTS.contexts.main.model.supportTools;
    using com.elroria.actionRTS.contexts.main.view.signals;
    using com.elroria.actionRTS.strangeioc;
    using strange.extensions.command.api;
    using strange.extensions.injector.api;

    public class BalancingConfig : StrangeConfig
    {
        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            // The base call comes first so that the bindings StrangeConfig makes stay in place
            // before the ones below are added.
            base.SetupBindings(injectionBinder);
            // ToSingleton means one instance of the implementation serves every injection of the
            // interface. CrossContext puts the binding where other contexts can resolve it, so all
            // contexts share that instance.
            injectionBinder.Bind<IAssetInfoService>().To<AssetInfoService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IStaticDataService>().To<BalancingStaticDataService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IFormulaService>().To<BalancingFormulaService>().ToSingleton().CrossContext();
            injectionBinder.Bind<ICostValidatorService>().To<CostValidatorService>().ToSingleton().CrossContext();
            // Models are bound to their own type. Because they are singletons, every service and
            // command that injects SagaMapModel reads and writes the same object.
            injectionBinder.Bind<SagaMapModel>().To<SagaMapModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ISagaMapService>().To<SagaMapService>().ToSingleton().CrossContext();
            // Signals are bound to themselves as singletons, so every class that injects one holds
            // the same instance. A Dispatch from any of them reaches the command mapped in
            // SetupCommandBindings.
            injectionBinder.Bind<GetSagaMapInfoSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetSagaMapLevelInfoSignal>().ToSingleton().CrossContext();
            // Confirm signals get no command here. They are only made injectable, so other classes
            // can share and listen to the one instance.
            injectionBinder.Bind<GetSagaMapInfoConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetSagaMapLevelInfoConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetSagaMapStarsInfoSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetSagaMapStarsInfoConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlayerBaseModel>().To<PlayerBaseModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IPlayerBaseService>().To<PlayerBaseService>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetPlayerBaseInfoSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetPlayerBaseInfoConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<IPlayerInventoryService>().To<PlayerInventoryService>().ToSingleton().CrossContext();
            injectionBinder.Bind<ILoadingTipService>().To<LoadingTipService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IDefenseService>().To<DefenseService>().ToSingleton().CrossContext();
            injectionBinder.Bind<DefenseStorageModel>().To<DefenseStorageModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<DefenseRequirementsModel>().To<DefenseRequirementsModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IRewardService>().To<RewardService>().ToSingleton().CrossContext();
            injectionBinder.Bind<SupportToolListModel>().To<SupportToolListModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ISupportToolService>().To<SupportToolService>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetSupportToolsInfoSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetSupportToolsInfoConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<IConditionService>().To<ConditionService>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestListModel>().To<QuestListModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IQuestService>().To<QuestService>().ToSingleton().CrossContext();
            injectionBinder.Bind<InboxMessageListModel>().To<InboxMessageListModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IInboxService>().To<InboxService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IPrimeTimeService>().To<PrimeTimeService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IPrimeDaysService>().To<PrimeDaysService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IProcessesService>().To<ProcessesService>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetCurrentProcessesSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetCurrentProcessesConfirmSignal>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            // Each request signal maps to one command, and every dispatch of that signal creates
            // and executes a new instance of it.
            base.SetupCommandBindings(commandBinder);
            commandBinder.Bind<GetSagaMapInfoSignal>().To<GetSagaMapInfoCommand>();
            commandBinder.Bind<GetSagaMapLevelInfoSignal>().To<GetSagaMapLevelInfoCommand>();
            commandBinder.Bind<GetSagaMapStarsInfoSignal>().To<GetSagaMapStarsInfoCommand>();
            commandBinder.Bind<GetPlayerBaseInfoSignal>().To<GetPlayerBaseInfoCommand>();
            commandBinder.Bind<GetSupportToolsInfoSignal>().To<GetSupportToolsInfoCommand>();
            commandBinder.Bind<GetCurrentProcessesSignal>().To<GetCurrentProcessesCommand>();
        }
    }
}
