/*
 * Builds the properties for the demolish confirmation dialog from the injected server key of a
 * building and opens that dialog in the foreground. Execute asks CreateProperties for a properties
 * object and treats a slot id of zero as "no building found". In that case it logs an error
 * instead of opening the dialog. CreateProperties resolves the key to a building entity through
 * the entity service. It then reads that building level's static data and turns each reward entry
 * whose type matches the demolish reward type into a refund.
 */
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.ggLog;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.controller.commands.ui
{
    public class OpenDemolishConfirmationDialogCommand : Command
    {
        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public IRewardService RewardService { get; set; }

        [Inject]
        public ServerEntityKey DemolishedBuilding { get; set; }

        public override void Execute()
        {
            DemolishConfirmationDialogPropertiesVO properties = CreateProperties();
            if (properties.SlotId != 0)
            {
                OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("DemolishConfirmationDialog", "Default"), CreateProperties()), DialogPriority.ForceForeground);
            }
            else
            {
                GGLog.LogError("Cannot open DemolishConfirmationDialog : BuildingEntity does not exist!", LogMessageType.UserInterface);
            }
        }

        private DemolishConfirmationDialogPropertiesVO CreateProperties()
        {
            DemolishConfirmationDialogPropertiesVO properties = new DemolishConfirmationDialogPropertiesVO();
            int buildingLevelId = 0;

            // A key without a token skips the lookup, which leaves buildingLevelId at 0 so that no
            // refunds are computed either.
            if (DemolishedBuilding.EntityToken != null)
            {
                BuildingEntity building = GameEntityService.GetGameEntity(DemolishedBuilding.EntityToken) as BuildingEntity;
                // The as-cast yields null for an entity that is not a building, and that case is
                // handled like a missing entity.
                if(building != null)
                {
                    buildingLevelId = building.BuildingLevelId;
                    properties.SlotId = building.SlotId;
                }
            }

            var rewards = new System.Collections.Generic.List<RewardVO>();
            if (buildingLevelId != 0)
            {
                IBuildinglevelItemNodeVO buildingLevelVO = StaticDataService.GetBuildingLevel(buildingLevelId);
                var count = buildingLevelVO.Rewards.Count;
                // Static data stores reward types as lowercase strings, so the enum name is
                // lowered before comparing, e.g. Demolish becomes "demolish".
                var demolish = RewardType.Demolish.ToString().ToLower();
                for(int i = 0; i < count; ++i)
                {
                    var reward = buildingLevelVO.Rewards[i];
                    if(reward.Type == demolish)
                    {
                        rewards.Add(RewardService.CreateReward(reward.XmlId, reward.Value, RewardType.Demolish));
                    }
                }
            }
            
            // Refunds is always assigned, and is an empty list when no building or no demolish
            // reward was found.
            properties.Refunds = rewards;

            return properties;
        }
    }
}
