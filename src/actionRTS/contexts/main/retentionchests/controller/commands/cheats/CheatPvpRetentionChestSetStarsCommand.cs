/*
 * Cheat command that sets the PvP retention chest star count, sending setstars followed by the
 * injected number after the shared cheat parameters.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.commands.cheats;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.commands.cheats
{
	public class CheatPvpRetentionChestSetStarsCommand : CheatPvpRetentionChestCommand
	{
		private const string CheatIdentifier = "setstars";

		[Inject]
		public int ParamCount { get; set; }

		/// <summary>
		/// Base parameters come first, so a count of 5 adds setstars and then "5" to the end of the
		/// base list.
		/// </summary>
		protected override void AddParams(List<string> cheatParams)
		{
			base.AddParams(cheatParams);
			cheatParams.Add(CheatIdentifier);
			cheatParams.Add(ParamCount.ToString());
		}
	}
}
