/*
 * Passes the injected floating number VO to the floating number service for display, or logs a
 * game logic error and shows nothing when the VO is null.
 */
using com.elroria.actionRTS.commons.services;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.ggLog;
using strange.extensions.command.impl;
using strange.extensions.injector;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
	public class ShowFloatingNumberCommand : Command
	{
		#region Injection

		[Inject]
		public FloatingNumberVO ParamFloatingNumber { get; set; }

		[Inject]
		public IFloatingNumberService FloatingNumberService { get; set; }

		#endregion

		public override void Execute()
		{
			if (ParamFloatingNumber != null)
			{
				FloatingNumberService.ShowFloatingNumber(ParamFloatingNumber);
			}
			else
			{
				GGLog.LogError("[ShowFloatingNumberComand] Invalid Floating Number. VO Cannot be NULL.", LogMessageType.GameLogic);
			}
		}
	}
}
