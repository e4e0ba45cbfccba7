/*
 * Startup command calling Init on the injected quest service; it is not retained, so it ends
 * synchronously.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
	public class QuestInitCommand : Command
	{
		[Inject]
		public IQuestService QuestService { get; set; }

		public override void Execute()
		{
			QuestService.Init();
		}
	}
}
