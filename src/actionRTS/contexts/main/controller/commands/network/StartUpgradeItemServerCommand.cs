/*
 * Starts the upgrade of a placed defense building, optionally finishing it at once, by sending a
 * server request and reporting the outcome through StartUpgradeItemConfirmSignal. ValidateAction
 * runs its local checks in order: known player and building, saved layout, building present in the
 * layout, no other upgrade running, a next level in static data, and affordable costs. It records
 * the first failing reason in errorDesc and keeps the costs in a field. HandleResponse builds one
 * StartUpgradeItemConfirmVO and dispatches it on every path. On success it writes the returned
 * building back and fills the VO from the layout; on failure it sets Failed with an error taken
 * from the server code or the transport status.
 */
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.entities;
using com.elroria.ggLog;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using static Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork;
using static Gen.Com.Elroria.Rts.Commands.Data.DataStatusCodeNetwork;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Defense;
using Gen.Com.Elroria.Rts.Commands.Requests.Defense;
using com.elroria.network.enums;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class StartUpgradeItemServerCommand : SyncServerCommand<RequestStartDefenseBuildingUpgradeNetwork, ResponseStartDefenseBuildingUpgradeNetwork>
    {
        [Inject]
        public ServerEntityKey ItemUniqueId { get; set; }

        [Inject]
        public bool InstantFinish { get; set; }

        [Inject]
        public StartUpgradeItemConfirmSignal ConfirmSignal { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IDefenseService DefenseService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public ICostValidatorService CostValidator { get; set; }

        /// <summary>
        /// Holds the reason for the first failed local check; it is read back only for the
        /// ValidationError transport status.
        /// </summary>
        private StartUpgradeItemConfirmVO.ErrorType errorDesc;
        /// <summary>
        /// Holds the costs from the building cost check, copied into every confirm VO; this is null
        /// if validation stopped before that check.
        /// </summary>
        private List<CostInfoPropertiesVO> costs;

        protected override DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandType.StartDefenseBuildingUpgrade;
        }

        protected override RequestStartDefenseBuildingUpgradeNetwork ServerRequestParams()
        {
            BuildingEntity buildingEntity = GameEntityService.GetGameEntity(ItemUniqueId.EntityToken) as BuildingEntity;

            return new RequestStartDefenseBuildingUpgradeNetwork
                {
                    BuildingId = buildingEntity != null ? buildingEntity.GameEntityToken.ElementId : 0,
                    Instant = InstantFinish
                };
        }

        protected override bool ValidateAction()
        {
            PlayerEntity ownPlayer = GameEntityService.GetOwnPlayer();
            BuildingEntity buildingEntity = GameEntityService.GetGameEntity(ItemUniqueId.EntityToken) as BuildingEntity;

            if (ownPlayer == null || buildingEntity == null)
            {
                errorDesc = StartUpgradeItemConfirmVO.ErrorType.InvalidBuilding;
                return false;
            }

            // SaveCurrentLayoutServerCommand reports a successful save to DefenseService through
            // CurrentLayoutSavedOnServerSide.
            if (!DefenseService.CurrentLayoutIsSaved())
            {
                errorDesc = StartUpgradeItemConfirmVO.ErrorType.LayoutNotSaved;
                return false;
            }

            IVisualComponent visualComponent = DefenseService.GetItemFromCurrentLayout(ItemUniqueId);
            if (visualComponent == null)
            {
                errorDesc = StartUpgradeItemConfirmVO.ErrorType.InvalidBuilding;
                return false;
            }

            // Only one upgrade may run in the layout at a time: any upgrading item, not just this
            // building, blocks the request.
            IVisualComponent upgradingItem = DefenseService.GetUpgradingItem();
            if (upgradingItem != null)
            {
                errorDesc = StartUpgradeItemConfirmVO.ErrorType.UpgradingInProgress;
                return false;
            }

            // The cost check is for the next level (the current one at the top level); a level id
            // unknown to static data has none and is reported as an invalid building.
            IBuildinglevelItemNodeVO newLevel = StaticDataService.GetNextBuildingLevel(buildingEntity.BuildingLevelId);
            if (newLevel == null)
            {
                errorDesc = StartUpgradeItemConfirmVO.ErrorType.InvalidBuilding;
                return false;
            }
            // The cost check is told whether the upgrade is instant, along with the next level's
            // id.
            if (!CostValidator.CheckCostsForBuilding(newLevel.Id, InstantFinish, out costs)) 
            {
                // An insufficient cost with this resource id selects NotEnoughHardCurrency; any
                // other shortfall gives NotEnoughResources.
                CostInfoPropertiesVO insufficientVO = costs.Find(cost => !cost.IsSufficient && cost.ResourceId == 101000001);

                errorDesc = insufficientVO != null ? StartUpgradeItemConfirmVO.ErrorType.NotEnoughHardCurrency : StartUpgradeItemConfirmVO.ErrorType.NotEnoughResources;
                return false;
            }

            return true;
        }

        protected override void HandleResponse(ServerCommandStatus status, ResponseStartDefenseBuildingUpgradeNetwork message)
        {
            // Costs and the instant flag are set before branching, so failure VOs carry them too.
            StartUpgradeItemConfirmVO confirmVO = new StartUpgradeItemConfirmVO {Costs = costs, IsInstant = InstantFinish};

            if (status == ServerCommandStatus.ResponseReceived)
            {
                if (message != null)
                {
                    // Only SUCCESS applies the update; any other code is mapped to an error type
                    // and logged.
                    if (message.StatusCode.Value == DataStatusCodeType.SUCCESS)
                    {
                        BuildingEntity buildingEntity = GameEntityService.UpdateDefenseBuilding(message.DefenseBuilding);

                        // The layout lookup uses a key built from the updated entity's tokens
                        // rather than ItemUniqueId.
                        ServerEntityKey newServerEntityKey = new ServerEntityKey(buildingEntity.GameEntityToken, buildingEntity.ParentEntityToken);

                        confirmVO.UpgradingItem = DefenseService.GetItemFromCurrentLayout(newServerEntityKey);

                        // For an instant upgrade the layout item is finished right away, before
                        // the layout and storage items are read into the VO; a timed upgrade is
                        // not finished here.
                        if (InstantFinish)
                        {
                            DefenseService.FinishUpgradeItem(confirmVO.UpgradingItem);
                        }

                        confirmVO.MapModel = DefenseService.GetCurrentLayout();
                        confirmVO.StorageItems = DefenseService.GetDefenseStorageItems();
                        confirmVO.Status = CommandStatusEnum.Success;
                    }
                    else
                    {
                        confirmVO.Status = CommandStatusEnum.Failed;
                        confirmVO.Error = MapDataStatusCodeTypeToErrorType(message.StatusCode.Value);
                        GGLog.LogError("StartUpgradeItemCommand Error: " + message.StatusCode.Value, LogMessageType.Network);
                    }
                }
                else
                {
                    // A response that arrives with no message body is reported as
                    // NoServerResponse.
                    confirmVO.Status = CommandStatusEnum.Failed;
                    confirmVO.Error = StartUpgradeItemConfirmVO.ErrorType.NoServerResponse;
                    GGLog.LogError("StartUpgradeItemCommand Error: Message returned by server is NULL", LogMessageType.Network);
                }
            }
            else
            {
                // Any status other than ResponseReceived ends up here, and its error type comes
                // from MapServerActionCommandStatusToCommandStatusEnum.
                confirmVO.Status = CommandStatusEnum.Failed;
                confirmVO.Error = MapServerActionCommandStatusToCommandStatusEnum(status);
            }

            // Handle confirmation
            ConfirmSignal.Dispatch(confirmVO);
        }

        /// <summary>
        /// Translates a transport status into an error type. ValidationError returns errorDesc as
        /// ValidateAction left it, and unlisted statuses become InternalError.
        /// </summary>
        private StartUpgradeItemConfirmVO.ErrorType MapServerActionCommandStatusToCommandStatusEnum(ServerCommandStatus status)
        {
            switch (status)
            {
                case ServerCommandStatus.ResponseReceived:
                    return StartUpgradeItemConfirmVO.ErrorType.None;
                case ServerCommandStatus.Disconnected:
                    return StartUpgradeItemConfirmVO.ErrorType.Disconnected;
                case ServerCommandStatus.Timeout:
                    return StartUpgradeItemConfirmVO.ErrorType.Timeout;
                case ServerCommandStatus.ValidationError:
                    return errorDesc;
                default:
                    return StartUpgradeItemConfirmVO.ErrorType.InternalError;
            }
        }

        private StartUpgradeItemConfirmVO.ErrorType MapDataStatusCodeTypeToErrorType(DataStatusCodeType value)
        {
            // Several server codes collapse into one: not placed and not upgradeable both read as
            // InvalidBuilding, and under construction and construction not finished both read as
            // UpgradingInProgress. Fuel, steel and general resource shortages all become
            // NotEnoughResources, and unknown codes become ServerError.
            switch (value)
            {
                case DataStatusCodeType.INVALID_DEFENSE_BASE:
                    return StartUpgradeItemConfirmVO.ErrorType.InvalidDefenseBase;
                case DataStatusCodeType.INVALID_DEFENSE_BUILDING:
                    return StartUpgradeItemConfirmVO.ErrorType.InvalidBuilding;
                case DataStatusCodeType.BUILDING_NOT_PLACED:
                    return StartUpgradeItemConfirmVO.ErrorType.InvalidBuilding;
                case DataStatusCodeType.BUILDING_NOT_UPGRADEABLE:
                    return StartUpgradeItemConfirmVO.ErrorType.InvalidBuilding;
                case DataStatusCodeType.BUILDING_UNDER_CONSTRUCTION:
                    return StartUpgradeItemConfirmVO.ErrorType.UpgradingInProgress;
                case DataStatusCodeType.CONSTRUCTION_NOT_FINISHED:
                    return StartUpgradeItemConfirmVO.ErrorType.UpgradingInProgress;
                case DataStatusCodeType.NOT_ENOUGH_FUEL:
                case DataStatusCodeType.NOT_ENOUGH_STEEL:
                case DataStatusCodeType.NOT_ENOUGH_RESOURCES:
                    return StartUpgradeItemConfirmVO.ErrorType.NotEnoughResources;
                case DataStatusCodeType.NOT_ENOUGH_HARD_CURRENCY:
                    return StartUpgradeItemConfirmVO.ErrorType.NotEnoughHardCurrency;
                default:
                    return StartUpgradeItemConfirmVO.ErrorType.ServerError;
            }
        }
    }
}
