/*
 * Uploads the player's game to Google Play Games saved games and forwards the boolean result of
 * that save on GoogleGameServiceSaveGameConfirmSignal.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    public class GoogleGameServiceSaveGameCommand : Command
    {
        [Inject]
        public IUserPrefsService UserPrefsService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IGoogleGameServicesService GoogleGameServicesService { get; set; }

        [Inject]
        public GoogleGameServiceSaveGameConfirmSignal SaveGameConfirmSignal { get; set; }
        
        public override void Execute()
        {
            // The confirm signal is dispatched from the service callback, so listeners hear about
            // the save only once the service reports its outcome.
            GoogleGameServicesService.SavePlayerGame(success =>
            {
                SaveGameConfirmSignal.Dispatch(success);
            });
        }
    }
}
