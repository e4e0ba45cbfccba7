/*
 * Asks the server to collect the rewards of one quest, named by the injected Params, and on
 * success applies the quest states the server returns to the local quest service. ValidateAction
 * lets the request through only for a known, completed quest, and ServerRequestParams sends just
 * that quest id. HandleResponse logs each kind of failure and dispatches the confirm signal on
 * every path, successful or not.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.model.quests;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.ggLog;
using com.elroria.network.enums;
using com.elroria.network.messageHandling.controller.commands;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Quest;
using Gen.Com.Elroria.Rts.Commands.Requests.Quest;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class CollectQuestRewardsCommand : AServerActionCommand<RequestQuestCollectRewardsNetwork, ResponseQuestCollectRewardsNetwork>
    {
        [Inject]
        public CollectQuestRewardsVO Params { get; set; }

        [Inject]
        public IQuestService QuestService { get; set; }

        [Inject]
        public QuestsUpdatedEventSignal QuestsUpdatedEventSignal { get; set; }

        [Inject]
        public CollectQuestRewardsConfirmSignal CollectQuestRewardsConfirmSignal { get; set; }

        public override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.QuestCollectRewards;
        }

        public override RequestQuestCollectRewardsNetwork ServerRequestParams()
        {
            return new RequestQuestCollectRewardsNetwork
            {
                QuestId = Params.QuestId
            };
        }

        public override bool ValidateAction()
        {
            // GetQuest yields null for an unknown id, and the null check stops the validation from
            // touching IsComplete on it.
            IQuestModel quest = QuestService.GetQuest(Params.QuestId);
            // A quest that exists but is not yet complete fails validation, so rewards are only
            // requested for completed quests.
            return quest != null && quest.IsComplete;
        }

        public override void HandleResponse(ServerActionCommandStatus status, ResponseQuestCollectRewardsNetwork message)
        {
            if (status == ServerActionCommandStatus.OK)
            {
                if (message != null)
                {
                    if (message.StatusCode.Value == DataBaseEnum.EnResponseStatusCode.ResponseOK)
                    {
                        // The server's QuestInfos list is merged into local quest state, and the
                        // event object UpdateQuests returns is broadcast so listeners can refresh.
                        QuestsUpdatedEventVO questsUpdatedEvent = QuestService.UpdateQuests(message.QuestInfos);
                        QuestsUpdatedEventSignal.Dispatch(questsUpdatedEvent);
                    }
                    else
                        GGLog.LogError("Collect Quest Rewards Error: " + message.StatusCode.Value, LogMessageType.Network);
                }
                else
                    GGLog.LogError("Collect Quest Rewards Error: Message returned by server is NULL", LogMessageType.Network);
            }
            else
                GGLog.LogError("Collect Quest Rewards Error: " + status, LogMessageType.Network);

            // The status is passed on exactly as received, so a non-OK server status code is only
            // logged and still goes out with status OK; the quest id comes from Params, not from
            // the response.
            CollectQuestRewardsConfirmSignal.Dispatch(status, new CollectQuestRewardsConfirmVO { QuestId = Params.QuestId});
        }
    }
}
