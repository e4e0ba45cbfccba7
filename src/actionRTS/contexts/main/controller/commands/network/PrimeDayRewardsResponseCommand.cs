/*
 * Applies pushed prime day rewards. The rewards service receives the set, day, reward count,
 * buildings, units and entity updates, and then the rewards check is signalled. Next, storage
 * packages among that day's static rewards are flagged unseen, and finally the unit XP item check
 * is signalled.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.vos;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Responses.Ingameevents.Primeday;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.utils;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network {
    public class PrimeDayRewardsResponseCommand: AsyncServerCommand<ResponsePrimeDayRewardNetwork> {
        [Inject]
        public IPrimeDaysService PrimeDaysService { get; set; }

        [Inject]
        public IPlayerInventoryService PlayerInventoryService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public CheckPrimeDayRewardsSignal CheckPrimeDayRewardsSignal { get; set; }

        [Inject]
        public CheckUnitXpItemAvailableSignal CheckUnitXpItemAvailableSignal { get; set; }

        protected override void HandleSuccessfulResponse(ResponsePrimeDayRewardNetwork message) {
            PrimeDaysService.UpdatePrimeDayRewards(
                        message.PrimeDaySetId,
                        message.PrimeDayId,
                        message.RewardCount,
                        message.Buildings,
                        message.Units,
                        message.EntityUpdates);

            CheckPrimeDayRewardsSignal.Dispatch();
            UpdateUnseenPackages(message.PrimeDayId);
            CheckUnitXpItemAvailableSignal.Dispatch();
        }

        /// <summary>
        /// Reads the day's reward list from static data, not from the message, and resets the seen
        /// flag only for entries that are storage packages; e.g. three rewards of which one is a
        /// storage package flag just that one as unseen, and an empty list changes nothing.
        /// </summary>
        private void UpdateUnseenPackages(int primeDayId){
            List<IRewardItemNodeVO> primeDayRewards = StaticDataService.GetPrimeDayRewards(primeDayId); 

            for (int i = 0; i < primeDayRewards.Count; ++i){
                IRewardItemNodeVO vo = primeDayRewards[i];

                if (StaticDataService.IsStoragePackage(vo.XmlId))
                {
                    // Passing false marks the package as unseen again, even if the player had
                    // already seen it.
                    PlayerInventoryService.SetPackageSeen(vo.XmlId, false);
                }
            }
        }
    }
}
