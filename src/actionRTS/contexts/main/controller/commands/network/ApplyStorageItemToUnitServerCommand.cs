/*
 * Server command that applies a storage package to a unit. The overrides supply the
 * ApplyItemToUnit command type and the request built from the injected balancing IDs, and they
 * handle a successful response. On success the package is consumed locally. Each unit entity named
 * in the response's entity updates then has its level recomputed from its current XP.
 */
using System.Collections.Generic;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Requests;
using Gen.Com.Elroria.Rts.Entities;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.signals.vos;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.entities.model;


namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class ApplyStorageItemToUnitServerCommand : ConfirmActionSyncServerCommand<RequestApplyItemToUnitNetwork, ResponseApplyItemToUnitNetwork, ApplyStorageItemToUnitConfirmSignal, EmptyConfirmVo>
    {
        [Inject]
        public ApplyStorageItemToUnitVo Params { get; set; }

        [Inject] 
        public IPlayerInventoryService PlayerInventoryService { get; set; }
        
        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public CheckUnitLevelUpSignal CheckUnitLevelUpSignal { get; set; }

        [Inject]
        public CheckUnitXpItemAvailableSignal CheckUnitXpItemAvailableSignal { get; set; }
        
        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.ApplyItemToUnit;
        }

        protected override RequestApplyItemToUnitNetwork ServerRequestParams()
        {
            // ItemXmlId takes the package's balancing ID and UnitId takes the unit's balancing ID.
            var param = new RequestApplyItemToUnitNetwork()
            {
                ItemXmlId = Params.PackageBalancingId,
                UnitId = Params.UnitBalancingId
            };

            return param;
        }

        protected override void OnSuccessfulResponse(ResponseApplyItemToUnitNetwork message, EmptyConfirmVo confirmVo)
        {
            // PackageUsed runs only in the success handler, so a failed request leaves the local
            // inventory untouched.
            PlayerInventoryService.PackageUsed(Params.PackageBalancingId);
            
            UpdateUnitEntityLevelId(message);
        }

        private void UpdateUnitEntityLevelId(ResponseApplyItemToUnitNetwork message)
        {
            List<DataEntityUpdateNetwork> dataEntityUpdate = message.EntityUpdates;

            for (int i = 0; i < dataEntityUpdate.Count; i++)
            {
                DataEntityUpdateNetwork dataEntityUpdateNetwork = dataEntityUpdate[i];

                // Only updates whose token type is UNIT are processed; updates for other entity
                // types are skipped.
                if (dataEntityUpdate[i].EntityToken.Type.Value != DataEntityTypeNetwork.DataEntityTypeType.UNIT)
                {
                    continue;
                }
                GameEntityToken token = new GameEntityToken(dataEntityUpdateNetwork.EntityToken);
                // The as-cast yields null both for a missing entity and for a non-unit entity, and
                // either case is skipped.
                var unitEntity = GameEntityService.GetGameEntity(token) as UnitEntity;
                if (unitEntity == null)
                {
                    continue;
                }
                // The new level is found in three steps: level ID to unit ID, then unit plus XP to
                // level, then that level's ID. For example, if level ID 12 belongs to unit 3 and
                // the entity holds 450 XP, GetUnitLevelByXp(3, 450) returns the matching level,
                // and its Id replaces 12.
                int unitId = StaticDataService.GetUnitIdByUnitLevelId(unitEntity.BalancingLevelID);
                int exp = unitEntity.GetExpPoints();
                var nextUnitLevelVo = StaticDataService.GetUnitLevelByXp(unitId, exp);
                unitEntity.BalancingLevelID = nextUnitLevelVo.Id;
            }
        }
    }
}
