/*
 * Opens the event icon panel on the HUD layer with the prime time, prime days and private offer
 * chest models, each read from its service when the command executes.
 */
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.privateoffers.controller.commands.services;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
    public class OpenEventIconPanelCommand : Command
    {
        public OpenEventIconPanelCommand()
        { }
        
        [Inject]
        public OpenPanelSignal OpenPanelSignal { get; set; }

        [Inject]
        public EventIconPanelVO Params { get; set; }

        [Inject]
        public IPrimeDaysService PrimeDaysService { get; set; }

        [Inject]
        public IPrimeTimeService PrimeTimeService { get; set; }

        [Inject]
        public IPrivateOfferChestsService PrivateOfferChestsService { get; set; }

        public override void Execute()
        {
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("EventIconPanel", "Default"), GetProperties(), PanelLayerType.HUD));
        }

        /// <summary>
        /// Calls each of the three services once per execution and puts whatever each returns into
        /// the properties unchanged, with no checks between them.
        /// </summary>
        protected EventIconPanelPropertiesVO GetProperties()
        {
            return new EventIconPanelPropertiesVO()
            {
                PrimeTimeModel = PrimeTimeService.GetPrimeTimeInfo(),
                PrimeDaysModel = PrimeDaysService.GetPrimeDaysInfo(),
                PrivateOfferChestModel = PrivateOfferChestsService.GetPrivateOfferChestInfo()
            };
        }
    }
}
