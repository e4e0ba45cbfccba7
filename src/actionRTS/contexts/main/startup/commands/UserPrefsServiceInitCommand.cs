/*
 * Startup command calling Init on the injected user prefs service; it is not retained and ends
 * synchronously.
 */
using com.elroria.actionRTS.contexts.main.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
	public class UserPrefsServiceInitCommand : Command
	{
		[Inject]
		public IUserPrefsService UserPrefsService { get; set; }

		public override void Execute()
		{
			UserPrefsService.Init();
		}
	}
}
