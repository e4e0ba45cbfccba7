/*
 * Handles a push of new defense buildings for the player. Each building is created as a player
 * entity, converted by MapBuilder into a defense model and added to defense storage. A single
 * storage-changed signal follows the loop, and entity updates carried by the response use the
 * PostProcess strategy.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.utils;
using com.elroria.actionRTS.contexts.main.controller.enums;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.ggLog;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Defense;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class NewDefenseBuildingsResponseCommand : AsyncServerCommand<ResponseNewDefenseBuildingsNetwork>
    {
        [Inject]
        public IAssetInfoService AssetInfoService { get; set; }

        [Inject]
        public IDefenseService DefenseService { get; set; }

        [Inject]
        public DefenseStorageChangedSignal DefenseStorageChangedSignal { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        protected override EntityUpdatesHandlingStrategy EntityUpdatesHandlingStrategy
        {
            get { return EntityUpdatesHandlingStrategy.PostProcess; }
        }

        protected override void HandleSuccessfulResponse(ResponseNewDefenseBuildingsNetwork message)
        {
            for (var i = 0; i < message.DefenseBuildings.Count; ++i)
            {
                var defenseBuilding = message.DefenseBuildings[i];
                var buildingEntity = GameEntityService.CreatePlayerDefenseBuilding(defenseBuilding);

                // A building whose entity could not be created is logged and skipped, so the
                // remaining buildings in the message are still added.
                if (buildingEntity == null)
                {
                    GGLog.LogError("Couldn't create defense building for player.", LogMessageType.GameLogic);
                    continue;
                }

                var defenseModel = MapBuilder.CreateDefenseModelFromEntity(buildingEntity, StaticDataService, AssetInfoService);
                DefenseService.AddDefenseStorageItem(defenseModel);
            }

            // Dispatched once after the loop, even when the list was empty or every creation
            // failed, so listeners get one notice per message rather than one per building.
            DefenseStorageChangedSignal.Dispatch();
        }
    }
}
