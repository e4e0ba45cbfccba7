/*
 * Applies a pushed quest update: the quest service processes the quest infos and returns a
 * QuestsUpdatedEventVO, which is dispatched unchanged on QuestsUpdatedEventSignal.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Quest;


namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class QuestUpdateResponseCommand : AsyncServerCommand<ResponseQuestUpdateNetwork>
    {
        [Inject]
        public IQuestService QuestService { get; set; }
	
        [Inject]
        public QuestsUpdatedEventSignal QuestsUpdatedEventSignal { get; set; }
    

        protected override void HandleSuccessfulResponse(ResponseQuestUpdateNetwork message)
        {
            // The signal's payload is whatever UpdateQuests builds from the infos, so the event
            // content is defined entirely by the quest service.
            QuestsUpdatedEventVO result = QuestService.UpdateQuests(message.QuestInfos);

            QuestsUpdatedEventSignal.Dispatch(result);
        }
    }
}
