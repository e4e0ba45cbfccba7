/*
 * Reacts to a server notice that the player leveled up. When the own player entity exists, it
 * reports the new level to tracking and logs the level and current hard currency. It then
 * dispatches the level-up check, the resources-changed proxy and a PlayerLevelUp achievement
 * event, in that order. When the player entity does not exist, only an error is logged and none of
 * these signals fire.
 */
using com.elroria.actionRTS.contexts.gameplay.view.signals;
using com.elroria.actionRTS.contexts.main.achievements;
using com.elroria.actionRTS.contexts.main.achievements.view.signals;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.actionRTS.entities;
using com.elroria.ggLog;
using com.elroria.tune.signals;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class PlayerLevelUpResponseCommand : AsyncServerCommand<ResponsePlayerLevelUpNetwork>
    {
        [Inject]
        public PlayerLevelUpEventSignal EventSignal { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public TuneTrackLevelSignal TuneTrackLevelSignal { get; set; }

        [Inject]
        public ResourcesChangedProxySignal ResourcesChangedProxySignal { get; set; }

        [Inject]
        public CheckPlayerLevelUpSignal CheckPlayerLevelUpSignal { get; set; }

        [Inject]
        public AchievementGameEventSignal AchievementGameEventSignal { get; set; }

        protected override void HandleSuccessfulResponse(ResponsePlayerLevelUpNetwork message)
        {
            var playerEntity = GameEntityService.GetOwnPlayer();
            // The player entity serves only as a guard and as the source of the hard currency log
            // line; the level itself comes from the message.
            if (playerEntity != null)
            {
                TuneTrackLevelSignal.Dispatch(message.NewPlayerLevel);
                GGLog.Log("Player Level Up (" + message.NewPlayerLevel + ")", LogMessageType.ServerSync);
                GGLog.Log("Player New HC: " + playerEntity.GetHardCurrency(), LogMessageType.ServerSync);
                // This signal and the resources proxy carry no data, and the achievement signal
                // carries only the event kind, so none of them passes on the new level.
                CheckPlayerLevelUpSignal.Dispatch();
                ResourcesChangedProxySignal.Dispatch();
                AchievementGameEventSignal.Dispatch(AchievementsGameEvent.PlayerLevelUp);
            }
            else
                GGLog.LogError("Player Level Up Received, but PlayerEntity doesn't exist", LogMessageType.Network);
        }
    }
}
