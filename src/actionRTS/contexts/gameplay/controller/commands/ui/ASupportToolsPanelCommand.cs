/*
 * Computes the data the support tools panel shows, for subclasses that dispatch it.
 * CreateProperties reads the support points and per-tool use counts from the current battle log.
 * When no log exists it uses the service's initial points and treats every tool as unused. It then
 * prices each tool through the formula service, and checks the player's hard currency only for
 * tools the points no longer cover.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.contexts.main.model.supportTools;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.commands.ui
{
    /// <summary>
    /// Builds what the support tools panel shows: for every tool its next cost (support points,
    /// or hard currency once the points no longer cover it, the way UseSupportToolCommand pays)
    /// and whether the player can afford it.
    /// </summary>
    public abstract class ASupportToolsPanelCommand : Command
    {
        protected const string PanelName = "SupportToolsPanel";

        [Inject]
        public ISupportToolService SupportToolService { get; set; }

        [Inject]
        public IBattleLogService BattleLogService { get; set; }

        [Inject]
        public IFormulaService FormulaService { get; set; }

        [Inject]
        public IResourcesService ResourcesService { get; set; }

        protected SupportToolsPanelPropertiesVO CreateProperties()
        {
            BattleLogLocalData battleLog = BattleLogService.GetCurrentBattleLogLocalData();
            // Without a current battle log, the panel shows the initial point amount and every
            // tool at its first-use price.
            long supportPoints = battleLog != null ? battleLog.SupportToolPoints : SupportToolService.GetInitialSupportToolPoints();
            Dictionary<int, int> used = battleLog != null ? battleLog.SupportToolsUsed : new Dictionary<int, int>();
            long hardCurrency = ResourcesService.GetPlayerHardCurrencyAmount();

            List<SupportToolPropertiesVO> tools = new List<SupportToolPropertiesVO>();
            List<ISupportToolModel> models = SupportToolService.GetAllSupportTools();
            for (int i = 0; models != null && i < models.Count; i++)
            {
                ISupportToolModel model = models[i];
                int useCount;
                // A tool missing from the map leaves useCount at 0, so its first-use cost is
                // computed.
                used.TryGetValue(model.Id, out useCount);
                long cost = FormulaService.CalculateSupportToolCost(model.Cost, useCount);
                // The switch is strict: 100 points against a cost of 100 still pays with points.
                bool payWithHardCurrency = supportPoints < cost;
                long nextCost = payWithHardCurrency ? FormulaService.CalculateHardCurrencyToReplaceSupportPoints(cost) : cost;

                // A points price is always affordable here, since the points covered it; only a
                // hard currency price is compared with the player's balance.
                tools.Add(new SupportToolPropertiesVO
                {
                    SupportToolId = model.Id,
                    NextUseCost = nextCost,
                    IsHardCurrencyCost = payWithHardCurrency,
                    AssetName = model.AssetName,
                    IsEnoughResources = payWithHardCurrency ? hardCurrency >= nextCost : true
                });
            }

            return new SupportToolsPanelPropertiesVO
            {
                SupportTools = tools,
                SupportPoints = supportPoints
            };
        }
    }
}
