/*
 * Precondition that compares the support points held in the current battle's local log data
 * against the cost of one support tool. The cost comes from the formula service, given the tool
 * model's base cost and how often that tool was already used in this battle.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.main.controller.services;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    /// <summary>
    /// Checks if player have enough support points to use the passed support tool 
    /// </summary>
    public class PreConditionEnoughSupportPoints : IPreConditionValidator
    {
        // Injected via constructor
        private IBattleLogService BattleLogService;
        private IFormulaService FormulaService;
        private ISupportToolService SupportToolService;

        /// <summary>
        /// Used both to look up the tool model and as the key into the per-battle usage counts.
        /// </summary>
        private int SupportToolId;

        public PreConditionEnoughSupportPoints(
            IBattleLogService battleLogService,
            IFormulaService formulaService,
            int supportToolId,
            ISupportToolService supportToolService)
        {
            Target = null;
            BattleLogService = battleLogService;
            FormulaService = formulaService;
            SupportToolId = supportToolId;
            SupportToolService = supportToolService;
        }

        public object Target { get; private set; }

        public bool Validate()
        {
            var supportToolModel = SupportToolService.GetSupportToolModel(SupportToolId);
            // An unknown tool id fails the check.
            if (supportToolModel == null)
                return false;

            long currentSupportPointsAmount = BattleLogService.GetCurrentBattleLogLocalData().SupportToolPoints;
            int supportToolUsedCount = 0;
            Dictionary<int, int> supportToolsUsed = BattleLogService.GetCurrentBattleLogLocalData().SupportToolsUsed;
			// TryGetValue leaves the count at 0 when the tool has not been used yet, so the first
			// use is priced with a count of 0.
			supportToolsUsed.TryGetValue(SupportToolId, out supportToolUsedCount);
            long costForSupportTool = FormulaService.CalculateSupportToolCost(supportToolModel.Cost, supportToolUsedCount);

            // Equal amounts pass: 100 points against a computed cost of 100 returns true.
            return currentSupportPointsAmount >= costForSupportTool;
        }
    }
}
