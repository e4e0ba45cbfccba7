/*
 * Builds the main StrangeIoC context. mapBindings scans two command namespaces for annotated
 * classes and applies a long list of config classes, and mapServerCommands and unmapServerCommands
 * attach and detach response commands for server message types. Start wires and fires the one-shot
 * startup sequence. The loaded and destroyed signals are created in the constructor and exposed
 * for outside listeners, while IsReady starts false and is left for other code to set. On removal
 * the network connection, input manager and asset bundle model are shut down before the base
 * teardown runs.
 */
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.strangeioc;
using com.elroria.actionRTS.contexts.main.startup.commands;
using com.elroria.actionRTS.contexts.main.startup.commands.core;
using strange.extensions.context.api;
using com.elroria.actionRTS.contexts.main.config;
using static Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork;
using com.elroria.actionRTS.contexts.main.controller.commands.network;
using com.elroria.dallaBex;
using com.elroria.assetbundle.locale.controller;
using com.elroria.assetbundle.platform.command;
using com.elroria.actionRTS.environment.controller;
using com.elroria.assetbundle.fileLoading.controller.assetbundles;
using com.elroria.assetbundle.fileLoading.controller;
using com.elroria.actionRTS.input;
using com.elroria.assetbundle.fileLoading.model.assetBundles;
using com.elroria.actionRTS.audio;
using com.elroria.ggLog;
using strange.extensions.command.api;
using com.elroria.externalLogging.config;
using com.elroria.actionRTS.ui.config;
using com.elroria.actionRTS.entities.serializable.commands;
using com.elroria.actionRTS.nanigans.config;
using com.elroria.actionRTS.contexts.main.rankings.config;
using com.elroria.actionRTS.contexts.main.rankings.controller.commands.services;
using com.elroria.actionRTS.contexts.main.playername.config;
using com.elroria.actionRTS.contexts.main.notifications.config;
using com.elroria.actionRTS.contexts.main.notifications.controller.commands;
using com.elroria.actionRTS.contexts.main.retentionchests.config;
using com.elroria.actionRTS.contexts.main.pointevents.config;
using com.elroria.actionRTS.contexts.main.pointevents.controller.commands.network;
using com.elroria.actionRTS.contexts.main.genericrewardssystem.controller.commands.network;
using com.elroria.actionRTS.contexts.main.alliances.config;
using com.elroria.actionRTS.contexts.main.alliances.controller.commands.network;
using com.elroria.actionRTS.contexts.main.achievements.config;
using com.elroria.actionRTS.contexts.main.achievements.controller.commands;
using com.elroria.actionRTS.tutorial.controller.commands;
using com.elroria.actionRTS.teachings.controller.commands;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main
{
	public class MainContext : ACustomContext
	{
		public MainContextLoadedSignal MainContextLoadedSignal { get; private set; }
		public MainContextDestroyedSignal MainContextDestroyedSignal { get; private set; }
		/// <summary>
		/// Set to false here; nothing in this class sets it to true.
		/// </summary>
		public bool IsReady { get; set; }

		public MainContext(MonoBehaviour view, bool autoStartup) : base(view, autoStartup)
		{
			MainContextLoadedSignal = new MainContextLoadedSignal();
			MainContextDestroyedSignal = new MainContextDestroyedSignal();
			IsReady = false;
		}

		protected override void mapBindings()
		{
			// Base bindings are mapped before anything specific to this context.
			base.mapBindings();

			// Only classes carrying Strange's implicit-binding attributes inside these two
			// namespaces are registered by this scan; classes elsewhere are not picked up by it.
			implicitBinder.ScanForAnnotatedClasses(new string[] {
				"com.elroria.actionRTS.contexts.main.startup.commands",
				"com.elroria.actionRTS.contexts.main.controller.commands",
			});

			// mapp all context configs
			StrangeConfig.MapBindings<AssetBundleConfig>(this);
			// Each MapBindings call applies the bindings declared by one config type to this
			// context; thirty-one configs are applied, in the order written.
			StrangeConfig.MapBindings<ExtLogConfig>(this);
			StrangeConfig.MapBindings<MainContextCoreConfig>(this);
			StrangeConfig.MapBindings<MainContextServerCommandsConfig>(this);
			StrangeConfig.MapBindings<DallaBexConfig>(this);
			StrangeConfig.MapBindings<WorldAssignmentConfig>(this);
			StrangeConfig.MapBindings<MessageHandlingConfig>(this);
			StrangeConfig.MapBindings<GameEntitySystemConfig>(this);
			StrangeConfig.MapBindings<BalancingConfig>(this);			
			StrangeConfig.MapBindings<LocalDataConfig>(this);
			StrangeConfig.MapBindings<NetworkConfig>(this);
			StrangeConfig.MapBindings<UICoreConfig>(this);
			StrangeConfig.MapBindings<LocalizationConfig>(this);
			StrangeConfig.MapBindings<PaymentConfig>(this);
			StrangeConfig.MapBindings<CheatConfig>(this);
			StrangeConfig.MapBindings<NanigansConfig>(this);
			StrangeConfig.MapBindings<NavigationConfig>(this);
			StrangeConfig.MapBindings<TutorialConfig>(this);
			StrangeConfig.MapBindings<TeachingsConfig>(this);
			StrangeConfig.MapBindings<PrivateOfferChestsConfig>(this);
			StrangeConfig.MapBindings<TrackingConfig>(this);
			StrangeConfig.MapBindings<TuneConfig>(this);
			StrangeConfig.MapBindings<RankingsConfig>(this);
			StrangeConfig.MapBindings<PlayerNameConfig>(this);
			StrangeConfig.MapBindings<PlayerStorageConfig>(this);
			StrangeConfig.MapBindings<NotificationConfig>(this);
			StrangeConfig.MapBindings<RetentionChestConfig>(this);
			StrangeConfig.MapBindings<GameNotificationConfig>(this);
			StrangeConfig.MapBindings<PointEventsConfig>(this);
			StrangeConfig.MapBindings<AllianceConfig>(this);
			StrangeConfig.MapBindings<AchievementsConfig>(this);
		}

		public override void mapServerCommands()
		{
			// Each line ties one DataNetworkCommandType to the response command that handles
			// messages of that type; all seventeen have a matching UnmapServerCommand, and the two
			// lists have to be kept in step when an entry is added or removed.
			MapServerCommand<SagaMapFullUpdateResponseCommand>(DataNetworkCommandType.SagaMapInfo);
			MapServerCommand<PlayerLevelUpResponseCommand>(DataNetworkCommandType.PlayerLevelUp);
			MapServerCommand<GetPaymentPackageListResponseCommand>(DataNetworkCommandType.PaymentPackageList);
			MapServerCommand<VerifyPaymentReceiptResponseCommand>(DataNetworkCommandType.VerifyPaymentReceipt);
			MapServerCommand<OpenTransactionListResponseCommand>(DataNetworkCommandType.OpenTransactionList);
			MapServerCommand<PaymentResponseCommand>(DataNetworkCommandType.Payment);
			MapServerCommand<QuestUpdateResponseCommand>(DataNetworkCommandType.QuestUpdate);
			MapServerCommand<MailboxUpdateResponseCommand>(DataNetworkCommandType.MailboxUpdate);
			MapServerCommand<PrimeTimeResponseCommand>(DataNetworkCommandType.PrimeTime);
			MapServerCommand<PrimeDayResponseCommand>(DataNetworkCommandType.PrimeDay);
			MapServerCommand<PrimeDayRewardsResponseCommand>(DataNetworkCommandType.PrimeDayReward);
			MapServerCommand<NewDefenseBuildingsResponseCommand>(DataNetworkCommandType.NewDefenseBuildings);
			// Starting a point event and updating one go to two separate response commands.
			MapServerCommand<PointEventResponseCommand>(DataNetworkCommandType.PointEventStart);
			MapServerCommand<UpdatePointEventResponseCommand>(DataNetworkCommandType.UpdatePointEvent);
			MapServerCommand<GenericRewardResponseCommand>(DataNetworkCommandType.GenericReward);
			// Both alliance message types, chat and member events, are handled in this context.
			MapServerCommand<ChatMessageReceivedResponseCommand>(DataNetworkCommandType.AllianceChatEvent);
			MapServerCommand<PlayerAllianceStatusResponseCommand>(DataNetworkCommandType.AllianceMemberEvent);
		}

		public override void OnRemove()
		{
			// All three services are fetched from the injection binder before base.OnRemove runs.
			injectionBinder.GetInstance<IDallaBex>().Disconnect();

			injectionBinder.GetInstance<IInputManager>().Dispose();

			injectionBinder.GetInstance<AssetBundleModel>().Reset(false);

			base.OnRemove();

			// Cleared only after base.OnRemove, so the base removal still sees the model set.
			ServerCommandModel = null;
		}

		public override void unmapServerCommands()
		{
			// Mirrors mapServerCommands entry for entry, with the same command classes and the
			// same types.
			UnmapServerCommand<SagaMapFullUpdateResponseCommand>(DataNetworkCommandType.SagaMapInfo);
			UnmapServerCommand<PlayerLevelUpResponseCommand>(DataNetworkCommandType.PlayerLevelUp);
			UnmapServerCommand<GetPaymentPackageListResponseCommand>(DataNetworkCommandType.PaymentPackageList);
			UnmapServerCommand<VerifyPaymentReceiptResponseCommand>(DataNetworkCommandType.VerifyPaymentReceipt);
			UnmapServerCommand<OpenTransactionListResponseCommand>(DataNetworkCommandType.OpenTransactionList);
			UnmapServerCommand<PaymentResponseCommand>(DataNetworkCommandType.Payment);
			UnmapServerCommand<QuestUpdateResponseCommand>(DataNetworkCommandType.QuestUpdate);
			UnmapServerCommand<MailboxUpdateResponseCommand>(DataNetworkCommandType.MailboxUpdate);
			UnmapServerCommand<PrimeTimeResponseCommand>(DataNetworkCommandType.PrimeTime);
			UnmapServerCommand<PrimeDayResponseCommand>(DataNetworkCommandType.PrimeDay);
			UnmapServerCommand<PrimeDayRewardsResponseCommand>(DataNetworkCommandType.PrimeDayReward);
			UnmapServerCommand<NewDefenseBuildingsResponseCommand>(DataNetworkCommandType.NewDefenseBuildings);
			UnmapServerCommand<PointEventResponseCommand>(DataNetworkCommandType.PointEventStart);
			UnmapServerCommand<UpdatePointEventResponseCommand>(DataNetworkCommandType.UpdatePointEvent);
			UnmapServerCommand<GenericRewardResponseCommand>(DataNetworkCommandType.GenericReward);
			UnmapServerCommand<ChatMessageReceivedResponseCommand>(DataNetworkCommandType.AllianceChatEvent);
			UnmapServerCommand<PlayerAllianceStatusResponseCommand>(DataNetworkCommandType.AllianceMemberEvent);
		}

		public override IContext Start()
		{
			// The base startup runs before the init sequence is bound and dispatched.
			base.Start();

			// InSequence runs the bound commands one at a time in the order they are added, and
			// Once drops the binding after its first dispatch, so this startup chain fires a
			// single time for the context.
			ICommandBinding sequence = commandBinder.Bind<MainContextInitSignal>()
				.InSequence().Once();
			// common, unspecific inits
			sequence.To<SQLiteInitCommand>();
			// Device, platform and environment detection run before the user prefs, locale and
			// session steps.
			sequence.To<DeviceInfoInitCommand>();
			sequence.To<PlatformDetectionInitCommand>();
			sequence.To<EnvironmentDetectionInitCommand>();
			sequence.To<UserPrefsServiceInitCommand>();
			sequence.To<LocaleInitCommand>(); // must come after the PlatformDetectionInitCommand
			sequence.To<SessionModelInitCommand>();
			sequence.To<GoogleGameServicesInitCommand>();

			// Core modules and tracking start ahead of all asset bundle work.
			sequence.To<CoreModulesInitCommand>();
			sequence.To<TrackingServiceInitCommand>();

			// asset bundle management
			// needs to stand before LoadItemsCommand, because every entity type needs assets
			// needs to stand before StaticDataModelInit
			sequence.To<CacheAssetBundlesOnInstallOrUpdate>();
			// The asset bundle steps run in this order: cache on install or update, sync the
			// version file, build the database, then create the asset provider.
			sequence.To<SyncAssetBundleVersionFileCommand>();
			sequence.To<InitAssetBundleDatabaseCommand>();
			sequence.To<InitAssetProviderCommand>();

			// static data inits
			sequence.To<UtilsInitCommand>();
			// Logging and audio are set up only after the asset provider exists.
			sequence.To<GGLogInitCommand>();
			sequence.To<AudioInitCommand>();

			// Localization comes before item loading, and the TrackItemsXmlStart and
			// TrackItemsXmlEnd commands bracket every step from item loading through quest setup.
			sequence.To<LocalizationInitCommand>();
			sequence.To<TrackItemsXmlStartCommand>();
			// Items, inventories and formulas load in that order, before any context service
			// starts.
			sequence.To<LoadItemsCommand>();
			sequence.To<LoadInventoriesCommand>();
			sequence.To<LoadFormulasCommand>();

			// Context specific
			sequence.To<StaticDataServiceInitCommand>();
			sequence.To<SagaMapServiceInitCommand>(); // must stand after LoadItemsCommand and TileItemModelInit
			// The player base, defence and storage services start after the static data and saga
			// map services.
			sequence.To<PlayerBaseServiceInitCommand>();
			sequence.To<PlayerDefenseServiceInitCommand>();
			sequence.To<PlayerStorageServiceInitCommand>();

			// ui notification center
			sequence.To<ContextMenuInitCommand>();
			
			// as soon as this is set up, quests start being cleared
			sequence.To<QuestInitCommand>();
			

			sequence.To<TrackItemsXmlEndCommand>();
			sequence.To<LoadingTipServiceInitCommand>();
			// Rewards are initialised after quests and the loading tips service.
			sequence.To<RewardsInitCommand>();

			// other services
			sequence.To<NanigansServiceInitCommand>();
			sequence.To<NotificationServiceInitCommand>();
			// World assignment is the last of these service inits, ahead of tutorial, teachings
			// and rankings.
			sequence.To<WorldAssignmentInitCommand>();

			// tutorial
			sequence.To<TutorialInitCommand>();

			// teachings (after tutorial)
			sequence.To<TeachingsInitCommand>();

			// rankings
			sequence.To<RankingsInitCommand>();

			// Every step above runs before the connection is made; the retention notification
			// scheduling, the achievements init and the finishing command, which is the last in
			// the sequence, all come after it.
			sequence.To<ConnectToServerCommand>();

			// Needs to be started after we have received things like the time difference (after login.startup.completed)
			sequence.To<ScheduleRetentionLocalNotificationsCommand>();

			// achievements
			sequence.To<AchievementsInitCommand>();

			// server response command handlers and controller, needs technical running client
			sequence.To<MainContextFinishedInitializingCommand>();

			// initial signal to start init process
			injectionBinder.GetInstance<MainContextInitSignal>().Dispatch();

			// The init signal is dispatched inside Start, so the sequence is already under way
			// when the context is returned, and any steps that run asynchronously may still be in
			// progress.
			return this;
		}
	}
}
