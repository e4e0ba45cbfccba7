/*
 * Base for the PvP retention chest cheat commands, supplying the shared cheat name
 * pvpretentionchest; subclasses append their own sub-command and value.
 */
using com.elroria.actionRTS.contexts.main.cheats.controller.commands.network.@base;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.commands.cheats
{
	public class CheatPvpRetentionChestCommand : CheatCommand
	{
		protected override string CheatName
		{
			get { return "pvpretentionchest"; }
		}
	}
}
