/*
 * Collects a quest's rewards through a server round trip. ValidateAction refuses the action unless
 * the quest exists and is complete, and the request carries only the quest id. On success the
 * quest states the server returns are merged into the quest service and broadcast, and resource
 * listeners are told to refresh. Storage packages granted by finished quests are then flagged
 * unseen in the inventory, and a unit-xp item availability check is triggered. Timeouts map to the
 * Timeout status.
 */
namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
    using Gen.Com.Elroria.Rts.Commands.Data;
    using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Quest;
    using Gen.Com.Elroria.Rts.Commands.Requests.Quest;
    using Gen.Com.Elroria.Rts.Quest;
    using System.Collections.Generic;
    using com.elroria.actionRTS.contexts.main.controller.services;
    using com.elroria.actionRTS.contexts.main.controller.signals;
    using com.elroria.actionRTS.contexts.main.controller.signals.server;
    using com.elroria.actionRTS.contexts.main.controller.signals.vo;
    using com.elroria.actionRTS.contexts.main.controller.utils;
    using com.elroria.actionRTS.contexts.main.model.quests;
    using com.elroria.actionRTS.contexts.main.vos;
    using com.elroria.actionRTS.contexts.main.view.signals;
    using com.elroria.actionRTS.balancing.gen.vos;
    
    public class CollectQuestRewardsServerCommand : ConfirmActionSyncServerCommand<RequestQuestCollectRewardsNetwork, ResponseQuestCollectRewardsNetwork, CollectQuestRewardsConfirmSignal, CollectQuestRewardsConfirmVO>
    {
        [Inject]
		public CollectQuestRewardsVO Params { get; set; }
		
		[Inject]
		public IQuestService QuestService { get; set; }
		
		[Inject]
		public QuestsUpdatedEventSignal QuestsUpdatedEventSignal { get; set; }
		
		[Inject]
		public ResourcesChangedProxySignal ResourcesChangedProxySignal { get; set; }
		
		[Inject]
		public CheckUnitXpItemAvailableSignal CheckUnitXpItemAvailableSignal { get; set; }
		
		[Inject]
		public IPlayerInventoryService PlayerInventoryService { get; set; }
		
		[Inject]
		public IStaticDataService StaticDataService { get; set; }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.QuestCollectRewards;
        }

        protected override RequestQuestCollectRewardsNetwork ServerRequestParams()
        {
            return new RequestQuestCollectRewardsNetwork
			{
				QuestId = Params.QuestId,
			};
        }
        protected override bool ValidateAction(ref CommandStatusEnum requestStatus)
        {
            // A missing quest and an incomplete one are treated alike: both fail validation with
            // NotCompleted.
            var questModel = QuestService.GetQuest(Params.QuestId);
			if (questModel == null || !questModel.IsComplete)
			{
			    requestStatus = CommandStatusEnum.NotCompleted;
                return false;
			}

            return true;
        }
        
        protected override void OnSuccessfulResponse(ResponseQuestCollectRewardsNetwork message, CollectQuestRewardsConfirmVO confirmVo)
		{
			// The server's quest list is applied before dispatching, so the signal carries the VO
			// built from the updated quests.
			QuestsUpdatedEventVO questsUpdatedEventVo = QuestService.UpdateQuests(message.QuestInfos);
			QuestsUpdatedEventSignal.Dispatch(questsUpdatedEventVo);

			ResourcesChangedProxySignal.Dispatch();
			
			// Uses the same server quest list, so only quests reported in this response are
			// considered.
			UpdateUnseenPackages(message.QuestInfos);
			
			//After reward is collected it's respective unit xp reward item will become available immediately
			CheckUnitXpItemAvailableSignal.Dispatch();
		}

        /// <summary>
        /// For every quest in the list whose state is FINISHED, looks up its static reward items
        /// and marks each reward that is a storage package as not seen. Example: one FINISHED quest
        /// rewarding one storage package and one other item, plus a quest in another state, gives
        /// exactly one SetPackageSeen(id, false) call. An empty list does nothing.
        /// </summary>
        private void UpdateUnseenPackages(System.Collections.Generic.IList<Gen.Com.Elroria.Rts.Quest.DataPlayerQuestInfoNetwork> questInfos)
        {
            for (int i = 0; i < questInfos.Count; ++i)
            {
                var questInfo = questInfos[i];
                // Quests in any other state are skipped, so their rewards keep their current seen
                // flag.
                if(questInfo.State.Value != DataQuestStatesNetwork.DataQuestStatesType.FINISHED)
                    continue;
                
                int questId = questInfo.QuestId;
                var rewardItemNodeVoList = StaticDataService.GetQuestRewards(questId);

                for (int j = 0; j < rewardItemNodeVoList.Count; ++j)
                {
                    IRewardItemNodeVO rewardItem = rewardItemNodeVoList[j];
                    if (StaticDataService.IsStoragePackage(rewardItem.Id))
                    {
                        PlayerInventoryService.SetPackageSeen(rewardItem.Id, false);
                    }
                }
            }
        }

        /// <summary>
        /// A timeout always maps to Timeout, whatever confirmVo holds.
        /// </summary>
        protected override CommandStatusEnum HandleTimeoutError(CollectQuestRewardsConfirmVO confirmVo)
		{
		    return CommandStatusEnum.Timeout;
		}
    }
}
