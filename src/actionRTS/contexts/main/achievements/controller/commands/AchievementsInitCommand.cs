/*
 * Command that builds the service's in-memory set of locked achievement models through Init. It
 * has to run before any achievement game event is handled, because the event path reads that set.
 */
using com.elroria.actionRTS.contexts.main.achievements.controller.services;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.actionRTS.dao;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.achievements.controller.commands {
    public class AchievementsInitCommand : Command {
        public AchievementsInitCommand() {
        }

        [Inject]
        public IAchievementsService AchievementsService { get; set; }

        [Inject]
        public IGoogleGameServicesService GoogleGameServicesService { get; set; }

        [Inject]
        public IAchievementsDAO AchievementsDAO { get; set; }

        public override void Execute() {
            AchievementsService.Init();
        }
    }
}
