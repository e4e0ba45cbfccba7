/*
 * Registers the achievement feature with the StrangeIoC injector. The event signal, the model
 * loader, the service and the DAO are each bound as one shared instance visible across contexts.
 * Each dispatch of the event signal runs the command that checks for completed achievements.
 */
using com.elroria.actionRTS.contexts.main.achievements.controller;
using com.elroria.actionRTS.contexts.main.achievements.controller.commands;
using com.elroria.actionRTS.contexts.main.achievements.controller.services;
using com.elroria.actionRTS.contexts.main.achievements.controller.services.impl;
using com.elroria.actionRTS.contexts.main.achievements.view.signals;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.dao.impl;
using com.elroria.actionRTS.strangeioc;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace com.elroria.actionRTS.contexts.main.achievements.config {
    public class AchievementsConfig : StrangeConfig {
        public AchievementsConfig() {
        }

        protected override void SetupBindings(IInjectionBinder injectionBinder) {
            injectionBinder.Bind<AchievementGameEventSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<IAchievementsLoader>().To<HardCodedAchivementsBuilder>().ToSingleton().CrossContext();
            // This must be a singleton because the service keeps the in-memory list of locked
            // models that both the init command and the event command work on.
            injectionBinder.Bind<IAchievementsService>().To<GooglePlayAchievementsService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IAchievementsDAO>().To<GooglePlayAchievementsDAO>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder) {
            // Each dispatch creates a fresh command, and StrangeIoC injects the dispatched event
            // value into the command's property.
            commandBinder.Bind<AchievementGameEventSignal>().To<AchievementGameEventCommand>();
        }
    }
}
