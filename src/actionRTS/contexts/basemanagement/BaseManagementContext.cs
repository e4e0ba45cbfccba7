/*
 * Scene context for base management. During setup it maps the inherited bindings, then a series of
 * feature config classes. It registers a handler for the PvP battle info server command and queues
 * model, then UI, initialisation commands. Starting the context registers cheat commands and
 * removing it unregisters them, tying them to the context's lifetime.
 */
using com.elroria.actionRTS.contexts.basemanagement.config;
using com.elroria.actionRTS.contexts.basemanagement.controller.commands;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.config;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.commands.network;
using com.elroria.actionRTS.contexts.basemanagement.startup.commands;
using com.elroria.actionRTS.contexts.basemanagement.view.utils;
using com.elroria.actionRTS.contexts.main.alliances.config;
using com.elroria.actionRTS.contexts.main.playername.config;
using com.elroria.actionRTS.contexts.main.popovers.config;
using com.elroria.actionRTS.contexts.main.pointevents.config;
using com.elroria.actionRTS.contexts.main.rankings.config;
using com.elroria.actionRTS.contexts.main.retentionchests.config;
using com.elroria.actionRTS.strangeioc;
using strange.extensions.command.api;
using strange.extensions.context.api;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.basemanagement {
	public class BaseManagementContext : ASceneContext {
		public BaseManagementContext(MonoBehaviour view, bool autoStartup) : base(view, autoStartup) { }

		protected override void mapBindings() {
			// The inherited scene bindings are mapped first, and the feature configs then add
			// theirs on top.
			base.mapBindings();

			StrangeConfig.MapBindings<BaseManagementCoreConfig>(this);
			StrangeConfig.MapBindings<UIBaseManagementConfig>(this);
			StrangeConfig.MapBindings<UIRankingsConfig>(this);
			StrangeConfig.MapBindings<UIMatchmakingConfig>(this);
			StrangeConfig.MapBindings<BaseManagementServerCommandsConfig>(this);
			StrangeConfig.MapBindings<MatchmakingConfig>(this);
			StrangeConfig.MapBindings<UIPlayerNameConfig>(this);
			StrangeConfig.MapBindings<UIRetentionChestConfig>(this);
			StrangeConfig.MapBindings<UIPopoverConfig>(this);
			StrangeConfig.MapBindings<UIPointEventsConfig>(this);
			StrangeConfig.MapBindings<UIAllianceConfig>(this);
		}

		public override void mapServerCommands() {
			// Unmapping must name the same command class and command type, or the handler stays
			// mapped.
			MapServerCommand<PvpOpponentInfoResponseCommand>(Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork.DataNetworkCommandType.PvpBattleInfo);
		}

		public override void unmapServerCommands() {
			UnmapServerCommand<PvpOpponentInfoResponseCommand>(Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork.DataNetworkCommandType.PvpBattleInfo);
		}

		protected override void getInitCommands(ICommandBinding initSequence) {
			// The model initialisation command is added before the UI one.
			initSequence.To<InitBaseManagementModelCommand>();
			initSequence.To<InitBaseManagementUICommand>();
		}

		public override IContext Start() {
			// Cheat commands are registered only after the base start has run.
			base.Start();
			BaseManagementCheatCommands.Register();
			return this;
		}

		public override void OnRemove() {
			// Every Start registration is matched by this removal.
			base.OnRemove();
			BaseManagementCheatCommands.Unregister();
		}
	}
}
