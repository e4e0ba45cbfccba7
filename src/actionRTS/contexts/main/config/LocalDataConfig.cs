/*
 * Binds the data access objects for players, world assignment, units, saga map, battle logs and
 * defense, plus the battle log service, for injection across contexts.
 */
namespace com.elroria.actionRTS.contexts.main.config
{
    using com.elroria.actionRTS.contexts.gameplay.controller.services;
    using com.elroria.actionRTS.contexts.gameplay.controller.services.impl;
    using com.elroria.actionRTS.dao;
    using com.elroria.actionRTS.dao.impl;
    using com.elroria.actionRTS.strangeioc;
    using strange.extensions.injector.api;

    public class LocalDataConfig : StrangeConfig
    {
        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            // The base call keeps the bindings StrangeConfig makes before these are added.
            base.SetupBindings(injectionBinder);
            injectionBinder.Bind<IPlayerDAO>().To<PlayerDAO>().ToSingleton().CrossContext();
            injectionBinder.Bind<IWorldAssignmentDAO>().To<WorldAssignmentDAO>().ToSingleton().CrossContext();
            // Unlike the others, IPlayerStorageDAO has no ToSingleton. Each injection constructs a
            // new NotPersistentPlayerStorageDAO, so the classes that inject it do not share one
            // instance.
            injectionBinder.Bind<IPlayerStorageDAO>().To<NotPersistentPlayerStorageDAO>().CrossContext();
            injectionBinder.Bind<IUnitDAO>().To<UnitDAO>().ToSingleton().CrossContext();
            injectionBinder.Bind<ISagaMapDAO>().To<SagaMapDAO>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBattleLogDAO>().To<BattleLogDAO>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBattleLogService>().To<BattleLogService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IDefenseDAO>().To<DefenseDAO>().ToSingleton().CrossContext();
        }
    }
}
