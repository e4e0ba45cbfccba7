/*
 * Cheat command for the PvP retention chest time, sending settime followed by the injected seconds
 * after the shared cheat parameters.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.commands.cheats;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.commands.cheats
{
	public class CheatPvpRetentionChestSetTimeCommand : CheatPvpRetentionChestCommand
	{
		private const string CheatIdentifier = "settime";

		[Inject]
		public int ParamSeconds { get; set; }

		/// <summary>
		/// Order matters: base parameters first, then settime, then the number, so 300 seconds is
		/// sent as the string "300".
		/// </summary>
		protected override void AddParams(List<string> cheatParams)
		{
			base.AddParams(cheatParams);
			cheatParams.Add(CheatIdentifier);
			cheatParams.Add(ParamSeconds.ToString());
		}
	}
}
