/*
 * Sends an external log entry for a failed auto layout. The entry records the player's current
 * level, the current defense map id and the name of the error, and is logged as a game logic
 * message.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.defense.vos;
using strange.extensions.command.impl;
using com.elroria.ggLog;
using com.elroria.externalLogging.vos;

namespace com.elroria.actionRTS.contexts.defense.controller.commands.logging
{
	public class LogAutoLayoutErrorCommand : Command
	{
		[Inject]
		public IDefenseService DefenseService { get; set; }

		[Inject]
		public IGameEntityService GameEntityService { get; set; }

		/// <summary>
		/// The error value is the payload of LogAutoLayoutErrorSignal, injected by type.
		/// </summary>
		[Inject]
		public PerformAutoLayoutConfirmVO.ErrorType Error { get; set;}

		public override void Execute ()
		{
			ExtLogVO log = new ExtLogVO (
				               "12000",
				               "12001",
				               string.Empty
			               );
			log.LogData.AddField("playerLevel", GameEntityService.GetOwnPlayer().GetCurrentLevel());
			// GetCurrentLayout's result is used directly, so a current layout must exist when this
			// command runs.
			log.LogData.AddField("defenseMapId", DefenseService.GetCurrentLayout().MapId);
			log.LogData.AddField("description", Error.ToString());
			GGLog.Log (log, LogMessageType.GameLogic);
		}
	}
}
