/*
 * Registers the shared game entity model, the balancing model, the factories and the entity
 * service for injection across contexts. It then maps two entity signals to the commands that act
 * on them. Some factories are bound under abstract types, such as AInventoryFactory to
 * InventoryFactory. Injectors can then depend on the abstraction while one concrete singleton
 * serves them all.
 */
namespace com.elroria.actionRTS.contexts.main.config
{
    using com.elroria.actionRTS.contexts.main.controller.services;
    using com.elroria.actionRTS.contexts.main.controller.services.impl;
    using com.elroria.actionRTS.entities.controller;
    using com.elroria.actionRTS.entities.factories;
    using com.elroria.actionRTS.entities.signals;
    using com.elroria.actionRTS.strangeioc;
    using com.elroria.gameEntity.controller;
    using com.elroria.gameEntity.entities.factories;
    using com.elroria.gameEntity.model;
    using com.elroria.gameEntity.signals;
    using strange.extensions.command.api;
    using strange.extensions.injector.api;

    public class GameEntitySystemConfig : StrangeConfig
    {
        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            // The base call keeps the bindings StrangeConfig makes before these are added.
            base.SetupBindings(injectionBinder);
            injectionBinder.Bind<GameEntityModel>().To<GameEntityModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<BalancingModel>().To<BalancingModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ItemFactory>().To<ItemFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<AInventoryFactory>().To<InventoryFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<IntervalFactory>().To<IntervalFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<AFormulaFactory>().To<FormulaFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<AGameEntityFactory>().To<GameEntityFactory>().ToSingleton().CrossContext();
            // GameEntityUpdateIntervalBuffsSignal is made injectable as a shared instance but gets
            // no command in SetupCommandBindings. The other two signals do.
            injectionBinder.Bind<GameEntityUpdateIntervalBuffsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameEntityChangeParentEntitySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameEntityUpdateEntitiesSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameEntityService>().To<GameEntityService>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);
            // A dispatch of either signal creates and executes a new instance of its mapped
            // command.
            commandBinder.Bind<GameEntityChangeParentEntitySignal>().To<GameEntityChangeParentEntityCommand>();
            commandBinder.Bind<GameEntityUpdateEntitiesSignal>().To<GameEntityUpdateEntitiesCommand>();
        }
    }
}
