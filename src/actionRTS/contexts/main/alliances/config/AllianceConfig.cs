/*
 * Registers the alliance feature with StrangeIoC. The alliance service, the chat service and every
 * alliance signal are bound as single shared instances that other contexts can also inject.
 * Request signals are then bound to commands. Their paired confirm signals get no command here and
 * only carry results to whatever listens for them. A separate group wires the unread chat counter,
 * and two cheat signals are wired to cheat commands.
 */
using com.elroria.actionRTS.contexts.main.alliances.controller.commands.network;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using com.elroria.actionRTS.contexts.main.alliances.controller.services.impl;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.network;
using com.elroria.actionRTS.strangeioc;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.logic;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.logic;
using com.elroria.actionRTS.contexts.main.alliances.controller.commands.logic;
using com.elroria.actionRTS.contexts.main.alliances.controller.commands.cheats;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.cheats;

namespace com.elroria.actionRTS.contexts.main.alliances.config {
	public class AllianceConfig : StrangeConfig {
		public AllianceConfig() {
		}

		protected override void SetupBindings(IInjectionBinder injectionBinder) {
			// Both services are singletons, so every command and mediator that injects them gets
			// the same instance of each.
			injectionBinder.Bind<IAllianceService>().To<AllianceService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IAllianceChatService>().To<AllianceChatService>().ToSingleton().CrossContext();

            // Signals are bound as cross-context singletons, so a dispatch in one context reaches
            // listeners and commands that injected the same instance in another.
            injectionBinder.Bind<FoundAllianceSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<FoundAllianceConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<JoinAllianceSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<JoinAllianceConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetRecommendedAlliancesSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetSearchAllianceByNameSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetSearchAllianceByNameConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetRecommendedAlliancesConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<LeaveAllianceSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<LeaveAllianceConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetAlliancePublicInfoSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetAlliancePublicInfoConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetAllianceMembersSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetAllianceMembersConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<KickMemberSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<KickMemberConfirmSignal>().ToSingleton().CrossContext();
            // One confirm signal is shared by both promote and demote, and it has no request
            // signal named after it.
            injectionBinder.Bind<ChangeMemberRankConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PromoteMemberSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<DemoteMemberSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ChangeAllianceDescriptionSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ChangeAllianceDescriptionConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ChangeAllianceAnnouncementSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ChangeAllianceAnnouncementConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetAllianceInternalsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetAllianceInternalsConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SendChatMessageSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SendChatMessageConfirmSignal>().ToSingleton().CrossContext();
            // The chat-message-added signal is bound for injection only and is given no command
            // below.
            injectionBinder.Bind<ChatMessageAddedSignal>().ToSingleton().CrossContext();

            // The reset signal runs a command that clears unseen messages and then dispatches the
            // counter-changed signal with zero.
            injectionBinder.Bind<ResetUnreadMessagesCounterSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UnreadMessagesCounterChangedSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<CheatAllianceFillSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CheatAlliancePurgeSignal>().ToSingleton().CrossContext();
		}

		protected override void SetupCommandBindings(ICommandBinder commandBinder) {
            // Each dispatch of a request signal creates a new instance of its bound command.
            commandBinder.Bind<FoundAllianceSignal>().To<FoundAllianceServerCommand>();
            commandBinder.Bind<JoinAllianceSignal>().To<JoinAllianceServerCommand>();
            commandBinder.Bind<GetRecommendedAlliancesSignal>().To<GetRecommendedAlliancesServerCommand>();
            commandBinder.Bind<GetSearchAllianceByNameSignal>().To<SearchAllianceByNameServerCommand>();
            commandBinder.Bind<LeaveAllianceSignal>().To<LeaveAllianceServerCommand>();
            commandBinder.Bind<GetAlliancePublicInfoSignal>().To<GetAlliancePublicInfoServerCommand>();
            commandBinder.Bind<GetAllianceMembersSignal>().To<GetAllianceMembersServerCommand>();
            commandBinder.Bind<KickMemberSignal>().To<KickMemberServerCommand>();
            // Promote, demote, description and announcement changes are bound to commands without
            // the ServerCommand suffix that the other requests use.
            commandBinder.Bind<PromoteMemberSignal>().To<PromoteMemberCommand>();
            commandBinder.Bind<DemoteMemberSignal>().To<DemoteMemberCommand>();
            commandBinder.Bind<ChangeAllianceDescriptionSignal>().To<ChangeAllianceDescriptionCommand>();
            commandBinder.Bind<ChangeAllianceAnnouncementSignal>().To<ChangeAllianceAnnouncementCommand>();
            commandBinder.Bind<GetAllianceInternalsSignal>().To<GetAllianceInternalsServerCommand>();
            commandBinder.Bind<SendChatMessageSignal>().To<SendChatMessageServerCommand>();

            commandBinder.Bind<ResetUnreadMessagesCounterSignal>().To<ResetUnreadMessagesCounterCommand>();

            // The two cheat commands differ only in the cheat name they return to their shared
            // base.
            commandBinder.Bind<CheatAllianceFillSignal>().To<CheatAllianceFillCommand>();
            commandBinder.Bind<CheatAlliancePurgeSignal>().To<CheatAlliancePurgeCommand>();
		}
	}
}
