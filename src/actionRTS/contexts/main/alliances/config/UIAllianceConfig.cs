/*
 * Binds the alliance UI: a signal that opens the alliance dialog through a command, and four views
 * each paired with a mediator. StrangeIoC attaches the mediator when the view appears.
 */
using com.elroria.actionRTS.contexts.main.alliances.controller.commands.ui;
using com.elroria.actionRTS.contexts.main.alliances.view.mediators;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.ui;
using com.elroria.actionRTS.contexts.main.alliances.view.views;
using com.elroria.actionRTS.strangeioc;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace com.elroria.actionRTS.contexts.main.alliances.config {
	public class UIAllianceConfig : StrangeConfig {
		public UIAllianceConfig() {
		}

		protected override void SetupBindings(IInjectionBinder injectionBinder) {
			// Unlike the alliance network signals, this binding is not cross-context, so only this
			// context can inject and dispatch it.
			injectionBinder.Bind<OpenAllianceDialogSignal>().ToSingleton();
		}

		protected override void SetupCommandBindings(ICommandBinder commandBinder) {
			commandBinder.Bind<OpenAllianceDialogSignal>().To<OpenAllianceDialogCommand>();
		}

		protected override void SetupMediatorBindings(IMediationBinder mediationBinder) {
			// A mediator instance is created for each instance of its view when that view
			// registers with the context.
			mediationBinder.Bind<AllianceDialogView>().To<AllianceDialogMediator>();
            mediationBinder.Bind<JoinFoundAllianceDialogView>().To<JoinFoundAllianceDialogMediator>();
            mediationBinder.Bind<JoinAllianceConfirmationDialogView>().To<JoinAllianceConfirmationDialogMediator>();
            mediationBinder.Bind<AllianceChatPreviewView>().To<AllianceChatPreviewMediator>();
		}
	}
}
