/*
 * Opens the enemy-found dialog in front of other dialogs. It fills the dialog with the received
 * opponent info, the player's unit info for both unit types, the opponent's unit cap and the cost
 * of restarting matchmaking.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.mediators.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.utils;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using System.Collections.Generic;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.commands.ui
{
	public class OpenEnemyFoundDialogCommand : Command
	{
		[Inject]
		public OpenDialogSignal OpenDialogSignal { get; set; }
		[Inject]
		public PvpOpponentInfoReceivedVO Params { get; set; }
		[Inject]
		public IGameEntityService GameEntityService { get; set; }
		[Inject]
		public IStaticDataService StaticDataService { get; set; }
		[Inject]
		public IFormulaService FormulaService { get; set; }
		[Inject]
		public ICostValidatorService CostValidatorService { get; set; }

		public override void Execute()
		{
			// The unit cap is the one the server sent with the opponent info.
			int allowedUnitAmount = Params.EnemyInfo.AllowedUnitAmount;
			List<CostInfoPropertiesVO> restartMatchmakingCosts;
			// Only the out list is used here; it reaches the dialog as RestartMatchmakingCosts.
			CostValidatorService.CheckCostsForRestartMatchmaking(out restartMatchmakingCosts);
			// UnitType.Both matches the filter that the start-battle command's availability check
			// uses, so the dialog lists the same units that the check looks at.
			OpenDialogSignal.Dispatch(new OpenDialogVO(
				new ScreenIdentifier("EnemyFoundDialog", "Default"),
				new EnemyFoundDialogPropertiesVO
				{
					BattleInfo = Params,
					UnitInfoList = UnitUtils.GetUnitInfoList(GameEntityService,
						StaticDataService, FormulaService, UnitType.Both),
					AllowedUnitAmount = allowedUnitAmount,
					RestartMatchmakingCosts = restartMatchmakingCosts
				}), DialogPriority.ForceForeground);
		}
	}
}
