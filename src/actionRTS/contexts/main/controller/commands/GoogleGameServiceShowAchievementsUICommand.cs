/*
 * Opens the Google Play Games achievements screen through the injected service; no signal is
 * dispatched and no result is reported back.
 */
using com.elroria.actionRTS.contexts.main.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    public class GoogleGameServiceShowAchievementsUICommand : Command
    {
        [Inject]
        public IGoogleGameServicesService GoogleGameServicesService { get; set; }

        public override void Execute()
        {
            GoogleGameServicesService.ShowAchievementsUI();
        }
    }
}
