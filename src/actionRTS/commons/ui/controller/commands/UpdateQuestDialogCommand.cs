/*
 * Refreshes open quest dialogs with quest data rebuilt by the inherited CreateDialogProperties.
 * The replaced contents therefore keep the same priority order and type grouping as a newly opened
 * dialog. It then dispatches the update signal for the quest dialog screen id.
 */
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.controller.services;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.injector;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
	public class UpdateQuestDialogCommand : OpenQuestDialogCommand
	{
		#region Injection

		[Inject]
		public IDialogService DialogService { get; set; }

		[Inject]
		public UpdateDialogSignal UpdateDialogSignal { get; set; }

		#endregion
		public override void Execute()
		{
			var properties = CreateDialogProperties();
			var screenId = new ScreenIdentifier(ScreenIdentifier.Dialog.QuestDialog, "Default");
			var vo = new OpenDialogVO(screenId, properties);
			
			var openedDialogs = DialogService.Get(screenId);
			// The update signal below is dispatched even when no quest dialog is open.
			if (openedDialogs != null)
			{
				for (int i = 0; i < openedDialogs.Count; i++)
				{
					var dialogVo = openedDialogs[i];
					dialogVo.ReplaceContents(vo);
				}
			}
			
			UpdateDialogSignal.Dispatch(screenId);
		}
	}
}
