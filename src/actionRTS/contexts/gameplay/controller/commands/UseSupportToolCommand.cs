/*
 * Uses a support tool at a grid position, paid for with support points or, when those fall short,
 * hard currency. ValidateAction resolves the tool and prices it from its base cost and its use
 * count in the current battle log; any hard currency is deducted right there. PerformLogic builds
 * the tool's actions, collects affected entities and adds up points earned from destroyed enemies.
 * LogAction and the confirmation then read the same supportToolConfirm field.
 */
namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    using System.Collections.Generic;
    using com.elroria.gameEntity.model;
    using controller.services;
    using controller.signals;
    using controller.signals.vo;
    using enums;
    using main.controller.services;
    using main.model.supportTools;
    using main.view.signals;
    using model.actions;
    using model.map;
    using view.signals.vo;

    public class UseSupportToolCommand : BattleActionCommand
    {
        /// <summary>
        /// Created once per command instance; ValidateAction resets only Status, and PointsEarned
        /// grows with +=.
        /// </summary>
        private readonly UseSupportToolConfirmVO supportToolConfirm = new UseSupportToolConfirmVO();

        /// <summary>
        /// Passed by ref to LogicActionUtil, which may fill it or replace it with another list.
        /// </summary>
        private List<IBattleEntity> involvedEntities = new List<IBattleEntity>();

        [Inject]
        public UseSupportToolVO UseSupportToolVO { get; set; }

        [Inject]
        public ISupportToolService SupportToolService { get; set; }

        [Inject]
        public UseSupportToolConfirmSignal UseSupportToolConfirmSignal { get; set; }

        [Inject]
        public IBattleLogService BattleLogService { get; set; }

        [Inject]
        public IMapService MapService { get; set; }

        [Inject]
        public IFormulaService FormulaService { get; set; }

        [Inject]
        public BalancingModel BalancingModel { get; set; }

        [Inject]
        public IRewardService RewardService { get; set; }

        [Inject]
        public IResourcesService ResourcesService { get; set; }

        [Inject]
        public ResourcesChangedProxySignal ResourcesChangedProxySignal { get; set; }

        protected override bool ValidateAction()
        {
            // Starts as Success; the later branches only downgrade it.
            supportToolConfirm.Status = SupportToolUseStatus.Success;
            ISupportToolModel supportToolModel = SupportToolService.GetSupportToolModel(UseSupportToolVO.SupportToolId);

            if (supportToolModel == null)
            {
                supportToolConfirm.Status = SupportToolUseStatus.Failure;
                // An unknown tool is the only case that returns false, with Status set to Failure.
                return false;
            }

            long supportPoints = BattleLogService.GetCurrentBattleLogLocalData().SupportToolPoints;
            int supportToolUseCount = 0;
            Dictionary<int, int> supportToolsUsed = BattleLogService.GetCurrentBattleLogLocalData().SupportToolsUsed;
            // TryGetValue leaves the count at 0 for a tool not yet used in this battle, so the
            // first use is priced with a count of 0.
            supportToolsUsed.TryGetValue(UseSupportToolVO.SupportToolId, out supportToolUseCount);
            long cost = FormulaService.CalculateSupportToolCost(supportToolModel.Cost, supportToolUseCount);

            // For example, 50 support points against a cost of 80 switches payment to hard
            // currency; points equal to the cost do not.
            supportToolConfirm.UseHardCurrency = supportPoints < cost;
            supportToolConfirm.SupportToolCost = cost;

            if (supportToolConfirm.UseHardCurrency)
            {
                // SupportToolCost is now in hard-currency units, and that converted value is what
                // gets logged.
                supportToolConfirm.SupportToolCost = FormulaService.CalculateHardCurrencyToReplaceSupportPoints(cost);

                if (supportToolConfirm.SupportToolCost > ResourcesService.GetPlayerHardCurrencyAmount())
                {
                    supportToolConfirm.Status = SupportToolUseStatus.NotEnoughHardCurrency;
                }
                else
                {
                    // The deduction happens during validation, before PerformLogic runs, and the
                    // resource signal follows at once.
                    ResourcesService.DeductPlayerHardCurrencyUsed(supportToolConfirm.SupportToolCost);
                    ResourcesChangedProxySignal.Dispatch();
                }
            }

            // Set on every path that reaches here, including NotEnoughHardCurrency.
            supportToolConfirm.SupportToolUsePosition = UseSupportToolVO.GridIndex;

            return true;
        }

        protected override void PerformLogic()
        {
            if (supportToolConfirm.Status != SupportToolUseStatus.Success)
            {
                return;
            }

            // Looked up again by the same id; ValidateAction keeps no reference to the model.
            ISupportToolModel supportToolModel = SupportToolService.GetSupportToolModel(UseSupportToolVO.SupportToolId);
            supportToolConfirm.LogicActionModelList = controller.utils.LogicActionUtil.CreateSupportToolActions(supportToolModel,
                UseSupportToolVO.GridIndex,
                ref involvedEntities,
                MapService,
                BalancingModel,
                RewardService);

            // Scans only one level of SubActions. For example, two EnemyDestroyed sub-actions with
            // 10 and 15 points give PointsEarned 25. The unboxing cast requires each entry to be
            // stored as a long.
            for (int i = 0; i < supportToolConfirm.LogicActionModelList.Count; i++)
            {
                LogicActionModel logicActionModel = supportToolConfirm.LogicActionModelList[i];

                for (int a = 0; a < logicActionModel.SubActions.Count; a++)
                {
                    LogicActionModel subAction = logicActionModel.SubActions[a];

                    if (subAction.Type == model.actions.enums.ActionType.EnemyDestroyed)
                    {
                        supportToolConfirm.PointsEarned += (long)subAction.Params["SupportToolPointsEarned"];
                    }
                }
            }
        }

        protected override List<IBattleEntity> GetAllInvolvedBattleEntities()
        {
            // Holds whatever list LogicActionUtil left, and stays empty when PerformLogic returned
            // early.
            return involvedEntities;
        }

        protected override List<LogicActionModel> GetComputedActions()
        {
            return supportToolConfirm.LogicActionModelList;
        }

        protected override void LogAction()
        {
            // NotEnoughHardCurrency and Failure both skip logging.
            if (supportToolConfirm.Status != SupportToolUseStatus.Success)
            {
                return;
            }

            BattleLogService.LogSupportToolAction(UseSupportToolVO.SupportToolId, UseSupportToolVO.GridIndex,
                supportToolConfirm.UseHardCurrency, supportToolConfirm.SupportToolCost, supportToolConfirm.PointsEarned, GetComputedActions());
        }

        protected override void DispatchConfirmation()
        {
            // Dispatched for every status, so receivers must check Status before using the action
            // list.
            UseSupportToolConfirmSignal.Dispatch(supportToolConfirm);
        }
    }
}
