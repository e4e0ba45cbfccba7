using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.ui;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.startup;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.startup;
using com.elroria.actionRTS.contexts.gameplay;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.startup;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.cheats;
using com.elroria.actionRTS.contexts.main.cheats.view.enums;
using com.elroria.actionRTS.contexts.main.cheats.view.signals;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.genericrewardssystem.jsonobjects;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.contexts.main.model.network;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.contexts.main.model.quests;
using com.elroria.actionRTS.contexts.main.model.utils;
using com.elroria.actionRTS.contexts.main.notifications.controller.signals;
using com.elroria.actionRTS.contexts.main.notifications.controller.signals.vos;
using com.elroria.actionRTS.contexts.main.notifications.model.dao;
using com.elroria.actionRTS.contexts.main.notifications.model.localData;
using com.elroria.actionRTS.contexts.main.pointevents.controller.services.api;
using com.elroria.actionRTS.contexts.main.pointevents.controller.signals;
using com.elroria.actionRTS.contexts.main.pointevents.models.api;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.signals.cheats;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.actionRTS.contexts.main.services.impl;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.signals.vos;
using com.elroria.actionRTS.contexts.main.utils;
using com.elroria.actionRTS.contexts.main.utils.vos;
using com.elroria.actionRTS.contexts.sagamap.startup;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.entities.model;
using com.elroria.actionRTS.localization.signals;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.sqlite;
using com.elroria.actionRTS.tutorial.model;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.assetbundle.locale.model;
using com.elroria.environment.environments;
using com.elroria.externalLogging.vos;
using com.elroria.gameEntity.model;
using com.elroria.dallaBex;
using com.elroria.ggLog;
using com.elroria.network.enums;
using com.elroria.network.model;
using com.elroria.network.signals;
using com.elroria.network.vos;
using Core;
using Core.Localization;
using Core.Logging;
using Core.Net;
using Core.Nanigans;
using Core.Payment;
using Core.PushNotifications;
using Core.Tracking;
using Extensions.External.DallaBex.messageHandling.signals;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Responses.Ingameevents;
using Gen.Com.Elroria.Rts.Commands.Responses.Ingameevents.Pointevent;
using Gen.Com.Elroria.Rts.Entities;
using Gen.Com.Elroria.Rts.Highscores;
using Gen.Com.Elroria.Rts.Quest;
using Gen.Com.Elroria.Rts.Xml.Object;
using Newtonsoft.Json;
using Opencoding.CommandHandlerSystem;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.view.managers
{

    /// <summary>
    /// MonoBehaviourBase component that owns the console commands for as long as it is alive.
    /// FpsText must be assigned in the inspector, because Awake already calls HideFps, which reads
    /// FpsText.gameObject before any command runs.
    /// </summary>
    public class DebugManager : MonoBehaviourBase
    {
        /// <summary>
        /// Every FPS command only switches this object's GameObject on or off. None of them writes
        /// to the text itself.
        /// </summary>
        [SerializeField]
        protected Text FpsText;

        /// <summary>
        /// Index into IServerConfigurationModel.Configs, with -1 meaning no server has been picked.
        /// SelectServerFor writes it, and in this class only version() reads it. Being static, it
        /// keeps its value when this component is destroyed and created again.
        /// </summary>
        public static int LAST_SELECTED_SERVER = -1;

        /// <summary>
        /// Backing field for StrangeContext. It stays null until the property is first read.
        /// </summary>
        private MVCSContext strangeContext;


        /// <summary>
        /// Resolves the first Strange context on first access and caches it, so later calls skip
        /// the static lookup.
        /// </summary>
        public MVCSContext StrangeContext
        {
            get
            {
                if (strangeContext == null)
                {
                    // The cast uses as, so a first context that is not an MVCSContext leaves the
                    // field null, and the lookup is tried again on the next access.
                    strangeContext = Context.firstContext as MVCSContext;
                }
                return strangeContext;
            }
        }


        /// <summary>
        /// Cache for the main context's injection binder. Some methods read this field directly
        /// instead of the property, which only works after StrangeBinder has been read once and has
        /// filled it.
        /// </summary>
        private IInjectionBinder strangeBinder;

        /// <summary>
        /// Main binder used by nearly every command. It is filled from StrangeContext on first read
        /// and then reused.
        /// </summary>
        public IInjectionBinder StrangeBinder
        {
            get
            {
                if (strangeBinder == null)
                {
                    strangeBinder = StrangeContext.injectionBinder;
                }
                return strangeBinder;
            }
        }

        /// <summary>
        /// Not cached: each read checks the entry point singleton again, so the result follows
        /// whichever scene is loaded right now. Commands that need base management treat a null
        /// return as not being in that scene.
        /// </summary>
        public IInjectionBinder BaseManagementBinder
        {
            get
            {
                if (BaseManagementContextEntryPoint.Instance == null)
                {
                    return null;
                }

                return ((MVCSContext)BaseManagementContextEntryPoint.Instance.context).injectionBinder;
            }
        }

        /// <summary>
        /// Same pattern as BaseManagementBinder for the defense context.
        /// SetDefenseBuildingConstructionTime uses the null return to refuse to run outside defense
        /// management.
        /// </summary>
        public IInjectionBinder DefenseBinder
        {
            get
            {
                if (DefenseContextEntryPoint.Instance == null)
                    return null;

                return ((MVCSContext)DefenseContextEntryPoint.Instance.context).injectionBinder;
            }
        }

        /// <summary>
        /// Same pattern for the saga map context, giving null while no saga map entry point exists.
        /// </summary>
        public IInjectionBinder SagaMapBinder
        {
            get
            {
                if (SagaMapContextEntryPoint.Instance == null)
                    return null;

                return ((MVCSContext)SagaMapContextEntryPoint.Instance.context).injectionBinder;
            }
        }


        public override void Awake()
        {
            // The base Awake runs first so the MonoBehaviourBase setup is done before this
            // component registers itself anywhere.
            base.Awake();

            // Starts with the FPS display hidden. This needs the serialized FpsText reference to
            // be present.
            HideFps();
    
            // Registers this instance's attributed methods with the command handler system.
            // OnDestroy makes the matching Unregister call, so a destroyed instance does not leave
            // commands bound.
            CommandHandlers.RegisterCommandHandlers(this);
            // Routes every Unity log message through HandleExceptionLog, which filters for
            // exceptions. The handler is static, so the subscription does not keep this instance
            // referenced.
            Application.logMessageReceived += HandleExceptionLog;
        }

        /// <summary>
        /// Counterpart of the registration in Awake, so a reloaded DebugManager does not leave
        /// commands pointing at a destroyed object.
        /// </summary>
        public void OnDestroy()
        {
            CommandHandlers.UnregisterCommandHandlers(this);
        }

        /// <summary>
        /// Passes the index straight to QualitySettings.SetQualityLevel. The valid range is set by
        /// the project's quality level list, not checked here.
        /// </summary>
        [CommandHandlerAttribute( Description = "Type a number from 0 to 5" )]
        public void SetQualitySettings(int quality)
        {
            QualitySettings.SetQualityLevel(quality);        
        }

        [CommandHandlerAttribute]
        public void version()
        {
            Debug.Log("App Version: " + Application.version);

            // Server details are printed only while the IDallaBex client reports a login.
            // Otherwise a warning takes their place.
            if (!StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                Debug.LogWarning("Server: Not connected");
            }
            else
            {
                var model = StrangeBinder.GetInstance<IServerConfigurationModel>();
                var server = model.CurrentServerInstance;
                // Once SelectServerFor has picked a config (through connect or Acc), that config
                // is shown instead of the model's current instance, even if the client is still
                // connected elsewhere.
                if (LAST_SELECTED_SERVER > -1)
                {
                    server = model.Configs[LAST_SELECTED_SERVER];
                }
                Debug.Log("Server: " + server.Name + " (" + server.Address + ")");
            }

            Debug.Log("------------------------------------------");

            var balancing = StrangeBinder.GetInstance<BalancingModel>();
            // Balancing version and date both come from the BalancingModel's VersionInfoVO.
            Debug.Log("Balancing Version: " + balancing.VersionInfoVO.Version + " (" + balancing.VersionInfoVO.Date + ")");

            Debug.Log("Bundle Identifier: " + Application.bundleIdentifier);
            Debug.Log("User Database Version: " + SQLiteUtils.UserVersion());

            Debug.Log("Environment: " + StrangeBinder.GetInstance<IEnvironment>().Type.ToString());

            // Combines the loaded localization version with the locale code from ILocaleModel, for
            // example "Language Version: 12 (en)".
            Debug.Log("Language Version: " + Core.Localization.Localize.LoadedVersion.Version + " (" + StrangeBinder.GetInstance<ILocaleModel>().LocaleCode + ")");


            Debug.Log("------------------------------------------");
            Debug.Log("CORE Modules: ");
            Debug.Log("- Commons: " + formatModuleVersion(CommonsModule.Version));
            Debug.Log("- Nanigans: " + formatModuleVersion(CoreNanigansModule.Version));
            Debug.Log("- Network: " + formatModuleVersion(CoreNetworkModule.Version));
            Debug.Log("- Notifications: " + formatModuleVersion(CoreNotificationsModule.Version));
            Debug.Log("- Payment: " + formatModuleVersion(CorePaymentModule.Version));
            Debug.Log("- Tracking: " + formatModuleVersion(CoreTrackingModule.Version));
            Debug.Log("------------------------------------------");
        }

        /// <summary>
        /// Formats a ModuleVersion as Major.Minor.Bugfix followed by the compatibility value in
        /// brackets. For example 2, 1, 0 with compatibility 5 gives "2.1.0 (5)".
        /// </summary>
        private static string formatModuleVersion(ModuleVersion version)
        {
            return version.Major + "." + version.Minor + "." + version.Bugfix + " (" + version.Compatibility + ")";
        }

        [CommandHandlerAttribute]
        public void PING()
        {
            var ping = PINGBuilder.CreatePINGVO(StrangeBinder.GetInstance<IPlayerDAO>(), StrangeBinder.GetInstance<IServerConfigurationModel>(), StrangeBinder.GetInstance<IEnvironment>());
            Debug.Log("Player Id: " + ping.PlayerId);
            Debug.Log("Instance Id: " + ping.InstanceId);
            Debug.Log("Network Id: " + ping.NetworkId);
            Debug.Log("Game Id: " + ping.GameId);
        }

        /// <summary>
        /// Writes Unity's global Time.timeScale. It affects everything driven by scaled time until
        /// it is set again, including after scene loads.
        /// </summary>
        [CommandHandlerAttribute( Description = "Type a float number (e.g. 1 = normal, 0 - pause, 2 = 2x faster etc.")]
        public void GameSpeedSet(float timeScale)
        {
            Time.timeScale = timeScale;
        }

        [CommandHandlerAttribute]
        public void TogUI()
        {
            // With no CanvasView singleton the command does nothing, so it is safe to type while
            // no canvas exists.
            if (CanvasView.Instance == null)
            {
                return;
            }

            CanvasView.Instance.ToggleVisibility();
        }

        [CommandHandlerAttribute]
        public void CompileFlags()
        {

            Debug.Log("--- Compile Constants ---");
            Debug.Log("UNITY_EDITOR : false");
            Debug.Log("UNITY_ANDROID : true");
            Debug.Log("UNITY_IOS : false");

            Debug.Log("STORE_GOOGLE_PLAY : true");
            Debug.Log("STORE_AMAZON : false");

            Debug.Log("DEBUG : false");
        }

        /// <summary>
        /// Toggle state kept by this component and starting at false. The first togCoreLog call
        /// therefore turns every logger fully on, whatever level the loggers actually had.
        /// </summary>
        private bool isCoreEnabled = false;
        [CommandHandlerAttribute]
        public void togCoreLog()
        {
            isCoreEnabled = !isCoreEnabled;
            foreach (string id in CoreLoggingSettings.Instance.Settings.Keys)
            {
                CoreLoggerFactory.GetLogger(id).Level = isCoreEnabled ? CoreLogLevel.All : CoreLogLevel.None;
            }
            
            Debug.Log(isCoreEnabled ? "Core Logging enabled!" : "Core Logging disabled!");
        }

        [CommandHandlerAttribute]
        public void ShowFps()
        {
            FpsText.gameObject.SetActive(true);
        }

        [CommandHandlerAttribute]
        public void HideFps()
        {
            FpsText.gameObject.SetActive(false);
        }

        [CommandHandlerAttribute]
        public void TogFps()
        {
            // Bases the toggle on activeSelf, meaning the object's own flag, not whether a parent
            // hides it.
            var fpsObj = FpsText.gameObject;
            fpsObj.SetActive(!fpsObj.activeSelf);
        }

        [CommandHandlerAttribute]
        public void RestartApp()
        {
            // The scene name is the enum name plus "Scene", so SceneEnum.Reset gives "ResetScene".
            // LoadScene without a mode loads it in single mode, replacing the loaded scenes. Acc,
            // ErasePlayerInfo and tutSkipTill end with this call.
            string scenename = SceneEnum.Reset + "Scene";
            SceneManager.LoadScene(scenename);
        }

        [CommandHandlerAttribute]
        public void GoToSagaMap()
        {
            if (StrangeBinder == null)
            {
                return;
            }

            Dictionary<string, object> sceneParams = new Dictionary<string, object>();
            StrangeBinder.GetInstance<LoadSceneSignal>().Dispatch(SceneEnum.SagaMap, sceneParams, false);
        }

        [CommandHandlerAttribute]
        public void GoToBase()
        {
            if (StrangeBinder == null)
            {
                return;
            }

            Dictionary<string, object> sceneParams = new Dictionary<string, object>();
            StrangeBinder.GetInstance<LoadSceneSignal>().Dispatch(SceneEnum.BaseManagement, sceneParams, false);
        }

        [CommandHandlerAttribute( Description = "Type the number of the map" )]
        public void LoadMap(int mapId)
        {
            if (StrangeBinder == null)
            {
                return;
            }

            // Map id 666 is refused with an error log and loads nothing.
            if (mapId == 666)
            {
                Debug.LogError("The Number of the Beast");
                return;
            }

            BattleDifficulty difficulty;
            int levelId;
            // Scans every saga map level for a difficulty entry with this map id. levelId comes
            // back as -1 when none matches.
            GetLevelMetaDataByMapId(mapId, out levelId, out difficulty);
            // An unknown map is still loaded, using saga map level 0 so the unit limit lookup
            // below has a level to work with.
            if (levelId == -1)
            {
                GGLog.LogWarning("Requested map Id does not exist on saga map, trying to load anyway!", LogMessageType.Balancing);
                levelId = 0;
            }

            // Reads the strangeBinder field directly. The StrangeBinder null check a few lines up
            // has already filled it, so this is the same main binder.
            IStaticDataService staticDataService = strangeBinder.GetInstance<IStaticDataService>();
            int allowedUnitAmount = staticDataService.GetAllowedUnitAmountForSagaMapLevel(levelId);

            IBattleLogService battleLogService = StrangeBinder.GetInstance<IBattleLogService>();
            // Removes the last stored battle log before a new battle starts. The null check means
            // a missing binding just skips this step.
            if (battleLogService != null)
            {
                battleLogService.RemoveLastBattle();
            }

            // Keys read by the gameplay scene: the level id, the difficulty, the raw map id, the
            // battle type (always Pve here) and the unit limit taken from the static data for that
            // level.
            Dictionary<string, object> sceneParams = new Dictionary<string, object>();
            sceneParams["SAGAMAP_LEVEL_ID"] = levelId;
            sceneParams["BATTLE_DIFFICULTY"] = difficulty;
            sceneParams["MAP_ID"] = mapId;
            sceneParams["BATTLE_TYPE"] = BattleType.Pve;
            sceneParams["ALLOWED_UNIT_AMOUNT"] = allowedUnitAmount;

            StrangeBinder.GetInstance<LoadSceneSignal>().Dispatch(SceneEnum.Gameplay, sceneParams, false);
        }

        /// <summary>
        /// Looks up the saga map level and difficulty for a map id in the balancing data and
        /// returns them through out parameters. Defaults are -1 and NORMAL.
        /// </summary>
        private void GetLevelMetaDataByMapId(int mapId, out int outLevelId, out BattleDifficulty outDifficulty)
        {
            BattleDifficulty difficulty = BattleDifficulty.NORMAL;
            int levelId = -1;

            BalancingModel balancingModel = StrangeBinder.GetInstance<BalancingModel>();
            // Id mask passed to GetItemsByIdMask to collect the saga map level items.
            // UnlockSagaLevel uses the same mask.
            int saggaMapLevelMetaId = 100000015;
            List<ISagamaplevelItemNodeVO> saggaMapLevels = balancingModel.GetItemsByIdMask<ISagamaplevelItemNodeVO>(saggaMapLevelMetaId);

            // Nested scan over all levels and their difficulty entries. There is no break, so when
            // several entries share the map id the last one visited sets both outputs.
            for (int i = 0; i < saggaMapLevels.Count; i++)
            {
                List<ISagamapleveldifficultyItemNodeVO> saggaMapDifficulties = saggaMapLevels[i].Difficultys;

                for (int j = 0; j < saggaMapDifficulties.Count; j++)
                {
                    if (saggaMapDifficulties[j].MapId == mapId)
                    {
                        levelId = saggaMapLevels[i].Id;
                        // The difficulty entry's Type string becomes a BattleDifficulty through a
                        // name match in SelectDifficultyFor.
                        difficulty = SelectDifficultyFor(saggaMapDifficulties[j].Type);
                    }
                }
            }

            outLevelId = levelId;
            outDifficulty = difficulty;
        }

        /// <summary>
        /// Turns a free-text difficulty into a BattleDifficulty by case-insensitive substring match
        /// against the enum's names.
        /// </summary>
        private BattleDifficulty SelectDifficultyFor(string difficulty)
        {
            // Lowercases the input once. Each enum name is lowercased during the comparison, so
            // the match ignores case on both sides.
            difficulty = difficulty.ToLower();
            BattleDifficulty outcome = BattleDifficulty.NORMAL;
            Array enumValues = Enum.GetValues(typeof(BattleDifficulty));

            // Every enum name that contains the input overwrites outcome, so the last match in
            // declaration order wins. If nothing matches, NORMAL is kept.
            foreach (var enumValue in enumValues)
            {
                if (enumValue.ToString().ToLower().Contains(difficulty))
                    outcome = (BattleDifficulty)((int)enumValue);
            }

            return outcome;
        }

        [CommandHandlerAttribute( Description = "Prints the actions and entities of the current battle.")]
        public void LogBattle()
        {
            IBattleLogDAO dao = StrangeBinder.GetInstance<IBattleLogDAO>();
            Debug.Log(DatabasePrinter.GetAllBattlesAsString(dao));
        }

        [CommandHandlerAttribute(Description = "Logs battle info to splunk. The devs can find it via the infoTag.")]
        public void SplunkLogBattle(string infoTag)
        {
            IBattleLogDAO dao = StrangeBinder.GetInstance<IBattleLogDAO>();
            IPlayerDAO playerDao = StrangeBinder.GetInstance<IPlayerDAO>();
            PlayerEntity player = StrangeBinder.GetInstance<IGameEntityService>().GetOwnPlayer();

            string battleInfo = DatabasePrinter.GetAllBattlesAsString(dao);
            // Newlines become "|" so the multi-line printout fits into one log field. For example
            // "a\nb" becomes "a|b". The player info gets the same treatment below.
            battleInfo = battleInfo.Replace("\n", "|");

            string playerInfo = DatabasePrinter.GetPlayerInfoAsString(player, playerDao);
            playerInfo = playerInfo.Replace("\n", "|");

            // The two code strings and the "BattleLog" message are fixed. The three fields added
            // below carry the actual content.
            ExtLogVO splunkMsg = new ExtLogVO("7000", "7003", "BattleLog");
            splunkMsg.LogData.AddField("PlayerInfo", playerInfo);
            splunkMsg.LogData.AddField("BattleInfo", battleInfo);
            splunkMsg.LogData.AddField("InfoTag", infoTag);
            GGLog.LogToSplunk(splunkMsg);

            Debug.Log("BattleInfo sent to splunk!");
        }

        [CommandHandlerAttribute(Description = "Reloads the current pvp battle as if it were a replay. Uses memory data.")]
        public void ReplayPvP()
        {
            GameplayContextEntryPoint entryPoint = GameplayContextEntryPoint.Instance;
            // The battle log service must come from the gameplay context's own binder, so the
            // command stops when that context is absent or is not a GameplayContext.
            GameplayContext context = entryPoint != null ? entryPoint.context as GameplayContext : null;
            if (context == null)
            {
                Debug.Log("Cannot create replay. Cannot load Gameplay context!");
                return;
            }

            IBattleLogService battleLogService = context.injectionBinder.GetInstance<IBattleLogService>();
            BattleLogLocalData currentBattleLog = battleLogService.GetCurrentBattleLogLocalData();

            // Only a running PvP battle can be replayed. A missing log or any other battle type
            // ends the command with a log message.
            if (currentBattleLog == null || currentBattleLog.BattleType != (int)BattleType.Pvp)
            {
                Debug.Log("Cannot create replay. No valid PvP battle is ongoing!");
                return;
            }

            // ReplayDataBuilder needs a network response as well as the log, so a local one is
            // made with status PLAYER_RETREATED. No server request is involved.
            ResponseExecutePvpBattleNetwork networkResponse = new ResponseExecutePvpBattleNetwork();
            networkResponse.BattleStatusCode = new DataBattleStatusCodeNetwork();
            networkResponse.BattleStatusCode.Value = DataBattleStatusCodeNetwork.DataBattleStatusCodeType.PLAYER_RETREATED;

            ReplayData replayData = ReplayDataBuilder.CreateReplayDataFrom(currentBattleLog, networkResponse);

            // Scene parameters for the replay: the built replay data, the PvpReplay battle type, a
            // message id of -1 and the unit limit copied from the replay's init data.
            Dictionary<string, object> sceneParams = new Dictionary<string, object>();
            sceneParams["REPLAY_DATA"] = replayData;
            sceneParams["BATTLE_TYPE"] = BattleType.PvpReplay;
            sceneParams["MESSAGE_ID"] = -1;
            sceneParams["ALLOWED_UNIT_AMOUNT"] = replayData.BattleInitData.allowedUnitAmount;

            // The scene loader is taken from the main binder, while the battle data above came
            // from the gameplay binder.
            LoadSceneSignal loadSceneSignal = StrangeBinder.GetInstance<LoadSceneSignal>();
            loadSceneSignal.Dispatch(SceneEnum.Gameplay, sceneParams, false);
        }

        [CommandHandlerAttribute(Description = "Reloads the current pvp battle as if it were a replay. Uses db data.")]
        public void ReplayPvPFromDb()
        {
            GameplayContextEntryPoint entryPoint = GameplayContextEntryPoint.Instance;
            GameplayContext context = entryPoint != null ? entryPoint.context as GameplayContext : null;
            if (context == null)
            {
                Debug.Log("Cannot create replay. Cannot load Gameplay context!");
                return;
            }

            IBattleLogDAO dao = context.injectionBinder.GetInstance<IBattleLogDAO>();
            // Takes the last entry of all stored battles. Enumerable.Last throws when the list is
            // empty. Unlike ReplayPvP, the battle type is not checked before building the replay.
            List<BattleLogLocalData> logs = dao.GetAllBattles(true);
            BattleLogLocalData currentBattleLog = logs.Last();

            // Same built PLAYER_RETREATED response as in ReplayPvP, used only as input to
            // ReplayDataBuilder.
            ResponseExecutePvpBattleNetwork networkResponse = new ResponseExecutePvpBattleNetwork();
            networkResponse.BattleStatusCode = new DataBattleStatusCodeNetwork();
            networkResponse.BattleStatusCode.Value = DataBattleStatusCodeNetwork.DataBattleStatusCodeType.PLAYER_RETREATED;

            ReplayData replayData = ReplayDataBuilder.CreateReplayDataFrom(currentBattleLog, networkResponse);

            Dictionary<string, object> sceneParams = new Dictionary<string, object>();
            sceneParams["REPLAY_DATA"] = replayData;
            sceneParams["BATTLE_TYPE"] = BattleType.PvpReplay;
            sceneParams["MESSAGE_ID"] = -1;
            sceneParams["ALLOWED_UNIT_AMOUNT"] = replayData.BattleInitData.allowedUnitAmount;

            LoadSceneSignal loadSceneSignal = StrangeBinder.GetInstance<LoadSceneSignal>();
            loadSceneSignal.Dispatch(SceneEnum.Gameplay, sceneParams, false);
        }

        [CommandHandlerAttribute(Description = "Support login.")]
        public void Acc(int playerId, string pass, string ServerName)
        {
            if (StrangeBinder == null)
            {
                return;
            }

            // An empty ServerName keeps the current server selection. Otherwise the first matching
            // config becomes LAST_SELECTED_SERVER.
            if (!string.IsNullOrEmpty(ServerName))
            {
                SelectServerFor(ServerName);
            }

            PlayerLocalData playerLoginInfo = StrangeBinder.GetInstance<IPlayerDAO>().GetPlayerLoginInfo();
            GGLog.Log("Removing old playerInfo. ID: " + playerLoginInfo.PlayerId, LogMessageType.Network);

            // The old record is removed before the same object is changed and saved again under
            // the new id.
            StrangeBinder.GetInstance<IPlayerDAO>().RemovePlayerLoginInfo(playerLoginInfo);
            playerLoginInfo.PlayerId = playerId;
            playerLoginInfo.Password = pass;
            // LastSeenLevelUp is stored as 99 together with the new credentials.
            playerLoginInfo.LastSeenLevelUp = 99;

            StrangeBinder.GetInstance<IPlayerDAO>().SavePlayerLoginInfo(playerLoginInfo);
            GGLog.Log("New playerInfo set. ID now: " + playerLoginInfo.PlayerId, LogMessageType.Network);

            GGLog.Log("Cleaning up old data.", LogMessageType.Network);
            // Battle logs from the previous account are deleted before the restart.
            StrangeBinder.GetInstance<IBattleLogDAO>().RemoveAllBattleInfo();
            
            // Uses the strangeBinder field, which is already filled because StrangeBinder was read
            // at the start of the method.
            ISagaMapService sagaMapService = strangeBinder.GetInstance<ISagaMapService>();
            sagaMapService.LockAllLevels();
            
            GGLog.Log("Restarting app.", LogMessageType.Network);
            // RestartApp reloads through the reset scene, so every step above must be finished
            // before this call.
            RestartApp();
        }

        [CommandHandlerAttribute(Description = "Any part of server name/address (or empty for default)")]
        public void connect(string ServerName = "")
        {
            if (StrangeBinder == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(ServerName))
            {
                SelectServerFor(ServerName);
            }

            var client = StrangeBinder.GetInstance<IDallaBex>();
            // The disconnect happens only while logged in. disconnect() would otherwise just log a
            // warning.
            if (client.IsLoggedIn())
                disconnect();

            // ErasePlayerInfo also clears battle logs, relocks saga map levels and restarts the
            // app, so connect always ends in a restart.
            ErasePlayerInfo();
        }

        /// <summary>
        /// Finds the first server config whose name contains the given text or whose Instance value
        /// matches it exactly, and stores its index in LAST_SELECTED_SERVER.
        /// </summary>
        private void SelectServerFor(string serverName)
        {
            var serverConfigurationModel = StrangeBinder.GetInstance<IServerConfigurationModel>();
            var configs = serverConfigurationModel.Configs;
            // The input is lowercased once. Names are lowercased during the comparison, but
            // Instance.ToString() is compared as it is, so the instance match relies on that
            // string having no uppercase letters.
            serverName = serverName.ToLower();

            for (int i = 0; i < configs.Count; i++)
            {
                var serverConfigurationVO = configs[i];
                // Name match is a substring test, so "stag" selects a config named "Staging". An
                // input of "3" also selects a config whose Instance prints as "3".
                if (    serverConfigurationVO.Name.ToLower().Contains(serverName) ||
                        serverConfigurationVO.Instance.ToString() == serverName 
                    )
                {
                    // Stops at the first hit in list order. If no config matches, the method
                    // returns without touching LAST_SELECTED_SERVER, so an earlier choice stays.
                    LAST_SELECTED_SERVER = i;
                    return;
                }
            }
        }

        [CommandHandlerAttribute]
        public void disconnect()
        {
            if (StrangeBinder == null)
            {
                return;
            }

            var client = StrangeBinder.GetInstance<IDallaBex>();
            if (!client.IsLoggedIn())
            {
                Debug.LogWarning("Not connected");
                return;
            }

            client.Disconnect();
        }


        [CommandHandlerAttribute]
        public void ErasePlayerInfo()
        {
            IPlayerDAO dao = StrangeBinder.GetInstance<IPlayerDAO>();
            PlayerLocalData pd = dao.GetPlayerLoginInfo();
            // Logs the record object itself, which may be null at this point.
            GGLog.Log("User ID was: " + pd, LogMessageType.Database);

            // Login info is deleted only when a record exists with a positive PlayerId. The
            // cleanup after this block runs in every case.
            if (pd != null && pd.PlayerId > 0)
            {
                dao.RemovePlayerLoginInfo(pd);
            }

            StrangeBinder.GetInstance<IBattleLogDAO>().RemoveAllBattleInfo();

            // Uses the strangeBinder field. It is filled because StrangeBinder was read two lines
            // earlier.
            ISagaMapService sagaMapService = strangeBinder.GetInstance<ISagaMapService>();
            sagaMapService.LockAllLevels();

            StrangeBinder.GetInstance<IDefenseDAO>().ResetLastSeenStorageItems();
            // The restart reloads the game from the cleared local data.
            RestartApp();
        }

        [CommandHandlerAttribute]
        public void ShowPlayerInfo()
        {
            if (StrangeBinder == null)
            {
                return;
            }

            // The login record is printed before the connection check, so this part also works
            // offline.
            PlayerLocalData loginInfo = StrangeBinder.GetInstance<IPlayerDAO>().GetPlayerLoginInfo();

            Debug.Log("=== Player Login Info ===\n" +
                "Player ID: " + loginInfo.PlayerId + "\n" +
                "Player Passwd: " + loginInfo.Password);

            if (!StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                Debug.LogWarning("Not connected");
                return;
            }

            PlayerEntity playerEntity = StrangeBinder.GetInstance<IGameEntityService>().GetOwnPlayer();
            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found");
                return;
            }

            Debug.Log("=== Player Entity Info ===\n" + playerEntity);

            // Each section is printed only when present. The base and the units can be missing on
            // a player entity that exists.
            if (playerEntity.PlayerBase != null)
            {
                Debug.Log("===== Player Base Entity Info =====\n" + playerEntity.PlayerBase);
            }

            if (playerEntity.Units != null && playerEntity.Units.Count > 0)
            {
                for (int i = 0; i < playerEntity.Units.Count; i++)
                {
                    UnitEntity playerUnit = playerEntity.Units[i];
                    Debug.Log("====== Player Unit ======\n" + playerUnit);
                }
            }
        }
        [CommandHandlerAttribute( Description = "Amount of xp points to add" )]
        public void PXpAdd(int amount)
        {
            if (StrangeBinder == null)
            {
                return;
            }

            if (!StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                Debug.LogWarning("Not connected");
                return;
            }

            IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
            PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();

            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found (not logged?)");
                return;
            }

            SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

            ServerCheatVO cheatVO = new ServerCheatVO();
            // The player's own token is the target. Resource cheats further down target the player
            // base token instead.
            cheatVO.GameEntityToken = playerEntity.GameEntityToken;
            // Property id shared with SetPlayerLevel and PXpSet. No CheatType is set here, while
            // the set variants pass "set".
            cheatVO.CheatProperty = 101003001.ToString();
            cheatVO.CheatValue = amount.ToString();
            cheatVO.Callback = CallbackAddPlayerXpPoints;

            cheat.Dispatch(cheatVO);
        }

        [CommandHandlerAttribute(Description = "Sets player level")]
        public void SetPlayerLevel(int level)
        {
            if (StrangeBinder == null)
            {
                return;
            }

            if (!StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                Debug.LogWarning("Not connected");
                return;
            }

            IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
            PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();

            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found (not logged?)");
                return;
            }

            int curLevel = playerEntity.GetCurrentLevel();
            // Only upward changes are allowed. A target equal to or below the current level is
            // rejected.
            if (curLevel >= level)
            {
                Debug.LogWarning("Player level must be more than the current one!");
                return;
            }

            // Reads the strangeBinder field, which the StrangeBinder checks above have already
            // filled.
            BalancingModel balMod = strangeBinder.GetInstance<BalancingModel>();
            if (balMod == null)
            {
                Debug.LogWarning("Balancing model is null!");
                return;
            }

            long xpReq = 0;
            // Scans the player level items. Without a break, the last item with a matching Level
            // supplies the value.
            List<IPlayerlevelItemNodeVO> plValues = balMod.GetItemsByIdMask<IPlayerlevelItemNodeVO>(100000013);
            for (int i = 0; i < plValues.Count; i++)
            {
                IPlayerlevelItemNodeVO playerLevel = plValues[i];
                if (playerLevel.Level == level)
                {
                    xpReq = playerLevel.RequiredXp;
                }
            }

            // A level with no balancing entry is rejected, and so is one whose RequiredXp is 0.
            if (xpReq == 0)
            {
                Debug.LogWarning("Invalid level!");
                return;
            }

            SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

            ServerCheatVO cheatVO = new ServerCheatVO();
            cheatVO.GameEntityToken = playerEntity.GameEntityToken;
            cheatVO.CheatProperty = 101003001.ToString();
            // Sends the total XP needed for the level with CheatType "set". For example, if level
            // 5 requires 1200, the property is set to 1200.
            cheatVO.CheatValue = xpReq.ToString();
            cheatVO.Callback = CallbackSetPlayerLevel;
            cheatVO.CheatType = "set";

            cheat.Dispatch(cheatVO);
        }

        [CommandHandlerAttribute( Description = "Sets the unit XP to the given value" )]
        public void PXpSet(int amout)
        {
            if (StrangeBinder == null)
            {
                return;
            }

            if (!StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                Debug.LogWarning("Not connected");
                return;
            }

            IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
            PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();

            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found (not logged?)");
                return;
            }

            long curAmount = playerEntity.GetExpPoints();
            // Values below the current one are refused, while an equal value is sent. UnitXpSet
            // refuses equal values too.
            if (amout < curAmount)
            {
                Debug.LogWarning("Cannot set the XP to lower value than the current one!");
                return;
            }

            SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

            ServerCheatVO cheatVO = new ServerCheatVO();
            cheatVO.GameEntityToken = playerEntity.GameEntityToken;
            cheatVO.CheatProperty = 101003001.ToString();
            cheatVO.CheatValue = amout.ToString();
            cheatVO.Callback = CallbackSetPlayerXpPoints;
            cheatVO.CheatType = "set";

            cheat.Dispatch(cheatVO);
        }

        [CommandHandlerAttribute( Description = "Adds reward package to player storage entity." )]
        public void AddRewardPackage(int packageXmlId, int amount)
        {
            AddRewardPackageCheatSignal cheat = StrangeBinder.GetInstance<AddRewardPackageCheatSignal>();
            cheat.Dispatch(CheatOperationType.Add, packageXmlId.ToString(), amount);
        }

        /// <summary>
        /// Server callback for PXpAdd. On OK it reads the own player again so the printed XP and
        /// level reflect the update. Any other status is logged as a warning.
        /// </summary>
        private void CallbackAddPlayerXpPoints(DataStatusCodeNetwork.DataStatusCodeType status, ResponseCheatNetwork message)
        {
            if (status == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                PlayerEntity playerEntity = StrangeBinder.GetInstance<IGameEntityService>().GetOwnPlayer();
                Debug.Log("XP Points: " + playerEntity.GetExpPoints() + " / Player Level: " + playerEntity.GetCurrentLevel());
            }
            else
            {
                Debug.LogWarning("Add XP points Cheat Response: " + status);
            }
        }

        /// <summary>
        /// Callback for PXpSet, with the same logic as CallbackAddPlayerXpPoints and its own
        /// warning text.
        /// </summary>
        private void CallbackSetPlayerXpPoints(DataStatusCodeNetwork.DataStatusCodeType status, ResponseCheatNetwork message)
        {
            if (status == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                PlayerEntity playerEntity = StrangeBinder.GetInstance<IGameEntityService>().GetOwnPlayer();
                Debug.Log("XP Points: " + playerEntity.GetExpPoints() + " / Player Level: " + playerEntity.GetCurrentLevel());
            }
            else
            {
                Debug.LogWarning("Set XP points Cheat Response: " + status);
            }
        }

        /// <summary>
        /// Callback for SetPlayerLevel. On OK it prints the player's XP and level after the server
        /// update.
        /// </summary>
        private void CallbackSetPlayerLevel(DataStatusCodeNetwork.DataStatusCodeType status, ResponseCheatNetwork message)
        {
            if (status == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                PlayerEntity playerEntity = StrangeBinder.GetInstance<IGameEntityService>().GetOwnPlayer();
                Debug.Log("XP Points: " + playerEntity.GetExpPoints() + " / Player Level: " + playerEntity.GetCurrentLevel());
            }
            else
            {
                Debug.LogWarning("Set player level cheat response: " + status);
            }
        }


        [CommandHandlerAttribute( Description = "Sets unit health cap" )]
        public void SetUnitMaxHealth(int maxHealth, string unitName = null)
        {
            if (StrangeBinder == null)
            {
                Debug.LogWarning("Strange binder is null!");
                return;
            }

            if (!StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                Debug.LogWarning("Player not logged in!");
                return;
            }

            IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
            PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();
            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found (not logged?)");
                return;
            }

            // A null name takes all own units, otherwise those whose level item name contains the
            // text. An empty result ends the command.
            List<UnitEntity> units = GetUnitsByName(unitName);
            if (units.Count == 0)
            {
                Debug.LogWarning("No unit found!");
                return;
            }

            for (int i = 0; i < units.Count; i++)
            {
                int health = units[i].GetIntValue(101003006);
                // A unit whose current value is already at or above the requested one is skipped
                // with a log message, and the loop goes on with the next unit.
                if (maxHealth <= health)
                {
                    Debug.Log("Max health points value must be more than the current cap which is " + health);
                    continue;
                }

                SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

                ServerCheatVO cheatVO = new ServerCheatVO();
                // Each cheat targets a single unit's token, so the server answers once per unit
                // and the callback runs once per answer.
                cheatVO.GameEntityToken = units[i].GameEntityToken;
                cheatVO.CheatProperty = 101003006.ToString();
                cheatVO.CheatValue = maxHealth.ToString();
                cheatVO.CheatType = "set";
                cheatVO.Callback = CallbackSetUnitMaxHealth;

                cheat.Dispatch(cheatVO);
            }
        }

        /// <summary>
        /// Hands the requested health from SetUnitHealth to CallbackSetUnitHealth, whose signature
        /// cannot carry it. A second SetUnitHealth call before the replies arrive overwrites it for
        /// all pending callbacks.
        /// </summary>
        private int setUnitHealth_healthPoints;

        [CommandHandlerAttribute(Description = "Sets unit health up to the health cap")]
        public void SetUnitHealth(int healthPoints, string unitName = null)
        {
            // Negative values are rejected before any binder access. Zero is allowed.
            if (healthPoints < 0)
            {
                Debug.LogWarning("Health points cannot be less than zero!");
                return;
            }

            if (StrangeBinder == null)
            {
                Debug.LogWarning("Strange binder is null!");
                return;
            }

            if (!StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                Debug.LogWarning("Player not logged in!");
                return;
            }

            IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
            PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();
            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found (not logged?)");
                return;
            }

            List<UnitEntity> units = GetUnitsByName(unitName);
            if (units.Count == 0)
            {
                Debug.LogWarning("No unit found!");
                return;
            }

            // Stored before any cheat is sent, so the value is in place when the first reply
            // arrives.
            setUnitHealth_healthPoints = healthPoints;

            for (int i = 0; i < units.Count; i++)
            {
                SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

                ServerCheatVO cheatVO = new ServerCheatVO();
                cheatVO.GameEntityToken = units[i].GameEntityToken;
                cheatVO.CheatProperty = 101003016.ToString();
                cheatVO.CheatValue = healthPoints.ToString();
                cheatVO.CheatType = "set";
                cheatVO.Callback = CallbackSetUnitHealth;

                cheat.Dispatch(cheatVO);
            }
        }

        [CommandHandlerAttribute( Description = "Sets unit XP" )]
        public void UnitXpSet(long amout, string unitName = null)
        {
            if (StrangeBinder == null)
            {
                return;
            }

            if (!StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                Debug.LogWarning("Not connected");
                return;
            }

            List<UnitEntity> units = GetUnitsByName(unitName);
            if (units.Count == 0)
            {
                Debug.LogWarning("Unit not found!");
                return;
            }

            for (int i = 0; i < units.Count; i++)
            {
                UnitEntity unitEntity = units[i];
                // The current value is read as int, while the requested amount is a long.
                int curAmount = unitEntity.GetIntValue(101003002);

                // Equal or lower amounts only log a warning. The loop still goes on to the other
                // matching units.
                if (amout <= curAmount)
                {
                    Debug.LogWarning("Cannot set the XP to value lower or equal to the current one!");
                }
                else
                {
                    int xpCapId = unitEntity.GetIntValue(101003018);
                    // Example: current 500, 101003018 value 1000. Asking for 800 sets 101003002 to
                    // 800 directly. Asking for 1500 first sets 101003018 to 1500, and
                    // CallbackSetUnitXp_Cap then sets 101003002 to that new value.
                    if (amout > xpCapId)
                    {
                        SendServerCheatSignal cheat1 = StrangeBinder.GetInstance<SendServerCheatSignal>();

                        ServerCheatVO cheatVO1 = new ServerCheatVO();
                        cheatVO1.GameEntityToken = unitEntity.GameEntityToken;
                        cheatVO1.CheatProperty = 101003018.ToString();
                        cheatVO1.CheatValue = amout.ToString();
                        cheatVO1.Callback = CallbackSetUnitXp_Cap;
                        cheatVO1.CheatType = "set";

                        cheat1.Dispatch(cheatVO1);
                    }
                    else
                    {
                        // Direct path when the amount fits under the 101003018 value.
                        // CallbackSetUnitXp_Xp then updates the unit's level locally.
                        SendServerCheatSignal cheat2 = StrangeBinder.GetInstance<SendServerCheatSignal>();

                        ServerCheatVO cheatVO2 = new ServerCheatVO();
                        cheatVO2.GameEntityToken = unitEntity.GameEntityToken;
                        cheatVO2.CheatProperty = 101003002.ToString();
                        cheatVO2.CheatValue = amout.ToString();
                        cheatVO2.Callback = CallbackSetUnitXp_Xp;
                        cheatVO2.CheatType = "set";

                        cheat2.Dispatch(cheatVO2);
                    }
                }
            }
        }

        [CommandHandlerAttribute( Description = "Sets unit level" )]
        public void SetUnitLevel(int level, string unitName = null)
        {
            // The unit filter runs before the binder and login checks, and GetUnitsByName reads
            // StrangeBinder itself.
            List<UnitEntity> units = GetUnitsByName(unitName);
            if (units.Count == 0)
            {
                Debug.LogWarning("Unit not found!");
                return;
            }

            if (StrangeBinder == null)
            {
                return;
            }

            if (!StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                Debug.LogWarning("Not connected");
                return;
            }

            IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
            PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();

            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found (not logged?)");
                return;
            }

            BalancingModel balMod = strangeBinder.GetInstance<BalancingModel>();
            if (balMod == null)
            {
                Debug.LogWarning("Balancing model is null!");
                return;
            }

            // Level items for all units are fetched once and then searched per unit for its UnitId
            // and the target level.
            List<IUnitlevelItemNodeVO> unitLevels = balMod.GetItemsByIdMask<IUnitlevelItemNodeVO>(100000003);

            for (int i = 0; i < units.Count; i++)
            {
                UnitEntity unit = units[i];
                // The unit's current balancing level item supplies both its UnitId and its current
                // level.
                IUnitlevelItemNodeVO unitLvl = (IUnitlevelItemNodeVO)balMod.GetItemVO(unit.BalancingLevelID);

                int unitId = unitLvl.UnitId;
                // This returns instead of continuing, so one unit already at or above the target
                // stops the whole command, including the units after it.
                if(level <= unitLvl.Level)
                {
                    Debug.LogWarning("Unit level must be bigger than the current one!");
                    return;
                }

                IUnitItemNodeVO unitDefinition = (IUnitItemNodeVO)balMod.GetItemVO(unitId);
                string unitNam = String.Empty;
                long xpReq = 0;

                // Takes the first level item for this unit definition at the requested level,
                // together with the definition's Name.
                for (int j = 0; j < unitLevels.Count; j++)
                {
                    IUnitlevelItemNodeVO unitUpgrade = unitLevels[j];
                    if (unitUpgrade.UnitId == unitId && unitUpgrade.Level == level)
                    {
                        xpReq = unitUpgrade.RequiredXp;
                        unitNam = unitDefinition.Name;
                        break;
                    }
                }

                // No matching level, or a RequiredXp of 0, stops the command for all units that
                // remain.
                if (xpReq == 0)
                {
                    Debug.LogWarning("Invalid level!");
                    return;
                }

                // UnitXpSet filters by name again as a substring of level item names, so every own
                // unit whose level name contains the definition name gets the same XP.
                UnitXpSet(xpReq, unitNam);
            }
        }

        [CommandHandlerAttribute(Description = "Sets unit consumable")]
        public void UnitAmmoSet(int amount, int consLevelId, string unitName = null)
        {
            if (StrangeBinder == null)
            {
                return;
            }

            if (!StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                Debug.LogWarning("Not connected");
                return;
            }

            List<UnitEntity> units = GetUnitsByName(unitName);
            if (units.Count == 0)
            {
                Debug.LogWarning("Unit not found!");
                return;
            }

            for (int i = 0; i < units.Count; i++)
            {
                UnitEntity unitEntity = units[i];

                SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

                ServerCheatVO cheatVO = new ServerCheatVO();
                cheatVO.GameEntityToken = unitEntity.GameEntityToken;
                // Concatenating with string.Empty turns the ints into their decimal strings, the
                // same as ToString.
                cheatVO.CheatProperty = string.Empty + consLevelId;
                cheatVO.CheatValue = string.Empty + amount;
                cheatVO.CheatType = "set";

                cheat.Dispatch(cheatVO);
            }
        }

        /// <summary>
        /// Reply handler for SetUnitHealth. After an OK status, and only while a gameplay context
        /// exists, it writes the stored health into the player's battle unit models and announces
        /// them as updated.
        /// </summary>
        private void CallbackSetUnitHealth(DataStatusCodeNetwork.DataStatusCodeType statusCode, ResponseCheatNetwork message)
        {
            // The status is always logged first. Failures stop here without further warnings.
            Debug.Log("SetUnitHealth cheat server response: " + statusCode);
            if (statusCode != DataStatusCodeNetwork.DataStatusCodeType.OK)
                return;

            if (StrangeBinder == null)
            {
                Debug.LogWarning("Strange binder is null!");
                return;
            }

            IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
            if (gameEntityService == null)
            {
                Debug.LogWarning("GameEntityService is null!");
                return;
            }


            // Outside gameplay the cheat stays on the server only. There are no local battle
            // models to update.
            GameplayContextEntryPoint gameplayEntryPoint = GameplayContextEntryPoint.Instance;
            if (gameplayEntryPoint == null)
                return;

            GameplayContext gameplayContext = gameplayEntryPoint.context as GameplayContext;
            if (gameplayContext == null)
                return;

            IBattleService battleService = gameplayContext.injectionBinder.GetInstance<IBattleService>();
            CommitBattleActionConfirmSignal confSignal = gameplayContext.injectionBinder.GetInstance<CommitBattleActionConfirmSignal>();

            //Too lazy to create dummy gamenetworkentities for the server response "updates"
            //So i'll just edit the client data (it wont get saved anyway)
            List<IUnitModel> unitModels = battleService.BattleModel.UnitsFromPlayer;
            // Every player unit model in the battle gets the stored value, not only the units the
            // reply was about. Entries that are not UnitModel instances are skipped.
            List<IBattleEntity> updates = new List<IBattleEntity>();
            for (int i = 0; i < unitModels.Count; i++)
            {
                UnitModel unit = unitModels[i] as UnitModel;
                if (unit == null)
                    continue;

                unit.HealthPoints = setUnitHealth_healthPoints;

                updates.Add(unit);
            }

            // The changed models are sent through the battle action confirm signal with the
            // InProgress state, using the same channel as a confirmed battle action.
            CommitBattleActionConfirmVO signalData = new CommitBattleActionConfirmVO()
            {
                BattleState = BattleState.InProgress,
                UpdatedEntities = updates
            };

            confSignal.Dispatch(signalData);
        }

        /// <summary>
        /// Reply handler for SetUnitMaxHealth. It reads the new 101003006 value from the entity in
        /// the reply and applies it to the player's battle unit models while a gameplay context
        /// exists.
        /// </summary>
        private void CallbackSetUnitMaxHealth(DataStatusCodeNetwork.DataStatusCodeType statusCode, ResponseCheatNetwork message)
        {
            Debug.Log("SetUnitMaxHealth cheat server response: " + statusCode);
            if (statusCode != DataStatusCodeNetwork.DataStatusCodeType.OK)
                return;

            if (StrangeBinder == null)
            {
                Debug.LogWarning("Strange binder is null!");
                return;
            }

            IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
            if (gameEntityService == null)
            {
                Debug.LogWarning("GameEntityService is null!");
                return;
            }


            // Only the first entity update in the reply is used to find the changed entity.
            DataBuffEntityTokenNetwork cheatedToken = message.EntityUpdates[0].EntityToken;
            GameEntityToken token = new GameEntityToken(cheatedToken);
            var changedEntity = gameEntityService.GetGameEntity(token);

            GameplayContextEntryPoint gameplayEntryPoint = GameplayContextEntryPoint.Instance;
            if (gameplayEntryPoint == null)
                return;

            GameplayContext gameplayContext = gameplayEntryPoint.context as GameplayContext;
            if (gameplayContext == null)
                return;

            IBattleService battleService = gameplayContext.injectionBinder.GetInstance<IBattleService>();
            CommitBattleActionConfirmSignal confSignal = gameplayContext.injectionBinder.GetInstance<CommitBattleActionConfirmSignal>();

            //Too lazy to create dummy gamenetworkentities for the server response "updates"
            //So i'll just edit the client data (it wont get saved anyway)
            List<IUnitModel> unitModels = battleService.BattleModel.UnitsFromPlayer;
            List<IBattleEntity> updates = new List<IBattleEntity>();
            for (int i = 0; i < unitModels.Count; i++)
            {
                UnitModel unit = unitModels[i] as UnitModel;
                if(unit == null)
                    continue;

                // The one value read from that entity is written to every player unit model in the
                // battle. With several cheated units, each reply sets all models to its own unit's
                // value.
                int maxHealth = changedEntity.GetIntValue(101003006);
                unit.MaxHealthPoints = maxHealth;

                updates.Add(unit);
            }

            CommitBattleActionConfirmVO signalData = new CommitBattleActionConfirmVO()
            {
                BattleState = BattleState.InProgress,
                UpdatedEntities = updates
            };

            confSignal.Dispatch(signalData);
        }

        /// <summary>
        /// First step of the two-step path in UnitXpSet. After the 101003018 value has been raised,
        /// it sends a second "set" cheat that puts 101003002 to that same value.
        /// </summary>
        private void CallbackSetUnitXp_Cap(DataStatusCodeNetwork.DataStatusCodeType status, ResponseCheatNetwork message)
        {
            if (status == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                if (StrangeBinder == null)
                {
                    return;
                }

                IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
                if (gameEntityService == null)
                {
                    return;
                }

                // The target is rebuilt from the first entity update in the reply, and its
                // 101003018 value is read from the entity held by the game entity service.
                DataBuffEntityTokenNetwork cheatedToken = message.EntityUpdates[0].EntityToken;
                GameEntityToken token = new GameEntityToken(cheatedToken);
                var changedEntity = gameEntityService.GetGameEntity(token);

                int neededXp = changedEntity.GetIntValue(101003018);

                SendServerCheatSignal cheat2 = StrangeBinder.GetInstance<SendServerCheatSignal>();

                ServerCheatVO cheatVO2 = new ServerCheatVO();
                // The same token is reused, so the follow-up cheat hits the unit that was just
                // changed.
                cheatVO2.GameEntityToken = token;
                cheatVO2.CheatProperty = 101003002.ToString();
                cheatVO2.CheatValue = neededXp.ToString();
                // Ends in CallbackSetUnitXp_Xp, the same as the direct path in UnitXpSet.
                cheatVO2.Callback = CallbackSetUnitXp_Xp;
                cheatVO2.CheatType = "set";

                cheat2.Dispatch(cheatVO2);
            }
            else
            {
                Debug.LogWarning("Set unit XP cheat response: " + status);
            }
        }

        /// <summary>
        /// Last step for unit XP changes. For each unit in the reply it works out the balancing
        /// level from the new 101003002 value, stores it on the entity, syncs the unit model, and
        /// reloads base management if that scene is open.
        /// </summary>
        private void CallbackSetUnitXp_Xp(DataStatusCodeNetwork.DataStatusCodeType status, ResponseCheatNetwork message)
        {
            if (status == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                // Reads the strangeBinder field. The command that sent the cheat has already read
                // StrangeBinder, which filled it.
                IPlayerBaseService playerBaseService = strangeBinder.GetInstance<IPlayerBaseService>();

                IGameEntityService gameEntityService = strangeBinder.GetInstance<IGameEntityService>();
                IStaticDataService staticDataService = StrangeBinder.GetInstance<IStaticDataService>();

                for (int i = 0; i < message.EntityUpdates.Count; i++)
                {
                    DataBuffEntityTokenNetwork unitTokenNetworkVo = message.EntityUpdates[i].EntityToken;
                    // Only entity updates of type UNIT are handled. Other entity types in the
                    // reply are skipped.
                    if (unitTokenNetworkVo.Type.Value != DataEntityTypeNetwork.DataEntityTypeType.UNIT)
                    {
                        continue;
                    }

                    GameEntityToken token = new GameEntityToken(unitTokenNetworkVo);
                    UnitEntity unitEntity = gameEntityService.GetGameEntity(token) as UnitEntity;

                    if (unitEntity != null)
                    {
                        // The unit definition id comes from the unit's current level item, and
                        // GetUnitLevelByXp picks the level item that matches its experience.
                        var definitionLevel = (IUnitlevelItemNodeVO)staticDataService.GetItemVo(unitEntity.BalancingLevelID);
                        int unitDefinitionID = definitionLevel.UnitId;

                        var experience = unitEntity.GetIntValue(101003002);
                        var upgrade = staticDataService.GetUnitLevelByXp(unitDefinitionID, experience);

                        unitEntity.BalancingLevelID = upgrade.Id;

                        // Pushes the changed entity into the player base models so the base view
                        // data matches the new level.
                        playerBaseService.SyncUnitModelFromServer(unitEntity);
                    }
                }

                // Base management is reloaded only while its entry point exists, so the scene
                // shows the new level. In other scenes nothing is reloaded.
                BaseManagementContextEntryPoint entryPoint = BaseManagementContextEntryPoint.Instance;
                if (entryPoint != null)
                {
                    LoadSceneSignal sceneSignal = StrangeBinder.GetInstance<LoadSceneSignal>();
                    sceneSignal.Dispatch(SceneEnum.BaseManagement, new Dictionary<string, object>(), false);
                }

                Debug.Log("Set unit XP points cheat executed successfully!");
            }
            else
            { 
                Debug.LogWarning("Set unit XP points cheat response: " + status);
            }
        }

        /// <summary>
        /// Same handling as CallbackSetUnitXp_Xp for a reply about added unit XP: it recomputes
        /// each unit's level from experience, syncs the models and reloads base management when it
        /// is open.
        /// </summary>
        private void CallbackAddUnitXpPoints(DataStatusCodeNetwork.DataStatusCodeType status, ResponseCheatNetwork message)
        {
            if (status == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                IPlayerBaseService playerBaseService = strangeBinder.GetInstance<IPlayerBaseService>();

                IGameEntityService gameEntityService = strangeBinder.GetInstance<IGameEntityService>();
                IStaticDataService staticDataService = StrangeBinder.GetInstance<IStaticDataService>();

                for (int i = 0; i < message.EntityUpdates.Count; i++)
                {
                    DataBuffEntityTokenNetwork unitTokenNetworkVo = message.EntityUpdates[i].EntityToken;
                    if (unitTokenNetworkVo.Type.Value != DataEntityTypeNetwork.DataEntityTypeType.UNIT)
                    {
                        continue;
                    }

                    GameEntityToken token = new GameEntityToken(unitTokenNetworkVo);
                    UnitEntity unitEntity = gameEntityService.GetGameEntity(token) as UnitEntity;

                    if (unitEntity != null)
                    {
                        var definitionLevel = (IUnitlevelItemNodeVO)staticDataService.GetItemVo(unitEntity.BalancingLevelID);
                        int unitDefinitionID = definitionLevel.UnitId;

                        int experience = unitEntity.GetIntValue(101003002);
                        IUnitlevelItemNodeVO upgrade = staticDataService.GetUnitLevelByXp(unitDefinitionID, experience);

                        unitEntity.BalancingLevelID = upgrade.Id;

                        playerBaseService.SyncUnitModelFromServer(unitEntity);
                    }
                }

                BaseManagementContextEntryPoint entryPoint = BaseManagementContextEntryPoint.Instance;
                if (entryPoint != null)
                {
                    LoadSceneSignal sceneSignal = StrangeBinder.GetInstance<LoadSceneSignal>();
                    sceneSignal.Dispatch(SceneEnum.BaseManagement, new Dictionary<string, object>(), false);
                }

                Debug.Log("Add unit XP points cheat executed successfully!");
            }
            else
            {
                Debug.LogWarning("Add unit XP points cheat response: " + status);
            }
        }


        [CommandHandlerAttribute( Description = "Amount of Resources to Add" )]
        public void ResAllAdd(int amount)
        {
            FuelAdd(amount);
            SteelAdd(amount);
        }

        [CommandHandlerAttribute( Description = "Amount of hard currency to add" )]
        public void HcAdd(int amount)
        {
            if (StrangeBinder == null)
            {
                return;
            }

            if (!StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                Debug.LogWarning("Not connected");
                return;
            }

            IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
            PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();

            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found (not logged?)");
                return;
            }

            SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

            ServerCheatVO cheatVO = new ServerCheatVO();
            cheatVO.GameEntityToken = playerEntity.GameEntityToken;
            cheatVO.CheatProperty = 101000001.ToString();
            cheatVO.CheatValue = amount.ToString();
            cheatVO.Callback = CallbackAddHardCurrency;

            cheat.Dispatch(cheatVO);
        }

        [CommandHandlerAttribute( Description = "Amount of steel to add" )]
        public void SteelAdd(int amount)
        {
            if (StrangeBinder == null)
            {
                return;
            }

            if (!StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                Debug.LogWarning("Not connected");
                return;
            }

            IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
            PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();

            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found (not logged?)");
                return;
            }

            SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

            ServerCheatVO cheatVO = new ServerCheatVO();
            // Targets PlayerBase, which must be present on the player entity.
            cheatVO.GameEntityToken = playerEntity.PlayerBase.GameEntityToken;
            cheatVO.CheatProperty = 101000003.ToString();
            cheatVO.CheatValue = amount.ToString();
            cheatVO.Callback = CallbackAddSteel;

            cheat.Dispatch(cheatVO);
        }

        [CommandHandlerAttribute( Description = "Amount of fuel to add" )]
        public void FuelAdd(int amount)
        {
            if (StrangeBinder == null)
            {
                return;
            }

            if (!StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                Debug.LogWarning("Not connected");
                return;
            }

            IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
            PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();

            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found (not logged?)");
                return;
            }

            SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

            ServerCheatVO cheatVO = new ServerCheatVO();
            cheatVO.GameEntityToken = playerEntity.PlayerBase.GameEntityToken;
            cheatVO.CheatProperty = 101000002.ToString();
            cheatVO.CheatValue = amount.ToString();
            cheatVO.Callback = CallbackAddFuel;

            cheat.Dispatch(cheatVO);
        }

        [CommandHandlerAttribute( Description = "Set all the resources of player specified value" )]
        public void ResAllSet(long amount)
        {
            FuelSet(amount);
            SteelSet(amount);
        }

        [CommandHandlerAttribute( Description = "Set the resources to player max value" )]
        public void ResMax()
        {
            IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
            PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();

            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found (not logged?)");
                return;
            }

            // Two capacities are read at this point: fuel capacity goes to fuel and steel capacity
            // to steel, each through its own "set" cheat.
            FuelSet(playerEntity.GetFuelStorageCapacity());
            SteelSet(playerEntity.GetSteelStorageCapicity());
        }

        [CommandHandlerAttribute( Description = "Value of steel to Set" )]
        public void SteelSet(long amount)
        {
            if (StrangeBinder == null)
            {
                return;
            }

            if (!StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                Debug.LogWarning("Not connected");
                return;
            }

            IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
            PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();

            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found (not logged?)");
                return;
            }

            SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

            ServerCheatVO cheatVO = new ServerCheatVO();
            cheatVO.GameEntityToken = playerEntity.PlayerBase.GameEntityToken;
            cheatVO.CheatProperty = 101000003.ToString();
            cheatVO.CheatValue = amount.ToString();
            cheatVO.Callback = CallbackSetSteel;
            cheatVO.CheatType = "set";

            cheat.Dispatch(cheatVO);
        }

        [CommandHandlerAttribute( Description = "Value of Fuel to Set" )]
        public void FuelSet(long amount)
        {
            if (StrangeBinder == null)
            {
                return;
            }

            if (!StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                Debug.LogWarning("Not connected");
                return;
            }

            IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
            PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();

            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found (not logged?)");
                return;
            }

            SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

            ServerCheatVO cheatVO = new ServerCheatVO();
            cheatVO.GameEntityToken = playerEntity.PlayerBase.GameEntityToken;
            cheatVO.CheatProperty = 101000002.ToString();
            cheatVO.CheatValue = amount.ToString();
            cheatVO.Callback = CallbackSetFuel;
            cheatVO.CheatType = "set";
            
            cheat.Dispatch(cheatVO);
        }

        [CommandHandlerAttribute(Description = "Set the steel production rate to specified value")]
        public void SteelProdSet(int amount)
        {
            SetResourceProductionRate(amount, 101000003, 101001002);
        }

        [CommandHandlerAttribute( Description = "Set the fuel production rate to specified value" )]
        public void FuelProdSet(int amount)
        {
            SetResourceProductionRate(amount, 101000002, 101001001);
        }

        [CommandHandlerAttribute(Description = "Set the production rate of all resource buildings to specified value")]
        public void ResAllProdSet(int amount)
        {
            FuelProdSet(amount);
            SteelProdSet(amount);
        }

        /// <summary>
        /// Sends a "set" cheat with the rate to every base building whose slot is a resource
        /// production slot producing the given resource id. No matching building means no cheat is
        /// sent.
        /// </summary>
        private void SetResourceProductionRate(int prodRate, int resourceId, int propertyId)
        {
            if (StrangeBinder == null)
            {
                return;
            }

            if (!StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                Debug.LogWarning("Not connected");
                return;
            }

            IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
            PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();

            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found (not logged?)");
                return;
            }

            IPlayerBaseService playerBaseService = StrangeBinder.GetInstance<IPlayerBaseService>();

            if (playerBaseService == null)
            {
                Debug.LogWarning("Player Base Service Null");
                return;
            }

            // Walks the player's base buildings and uses each SlotId to find the slot model that
            // holds the building's type and resource information.
            for (int i = 0; i < playerEntity.PlayerBase.Buildings.Count; i++)
            {
                BuildingEntity buildingEntity = playerEntity.PlayerBase.Buildings[i];
                IPlayerBaseSlotModel playerBaseSlotModel = playerBaseService.GetSlotByID(buildingEntity.SlotId);

                // All four conditions must hold: a slot exists, it is a ResourceProduction slot,
                // it holds a building, and that building produces the requested resource.
                if (playerBaseSlotModel != null && playerBaseSlotModel.Type == SlotType.ResourceProduction && playerBaseSlotModel.Building != null && playerBaseSlotModel.Building.ResourceId == resourceId)
                {
                    SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

                    ServerCheatVO cheatVO = new ServerCheatVO();
                    // The target token comes from the slot building model's unique id, not from
                    // the BuildingEntity being looped over.
                    cheatVO.GameEntityToken = playerBaseSlotModel.Building.ModelUniqueId.EntityToken;
                    cheatVO.CheatProperty = propertyId.ToString();
                    cheatVO.CheatValue = prodRate.ToString();
                    cheatVO.Callback = CallbackSetResourceProductionRate;
                    cheatVO.CheatType = "set";

                    cheat.Dispatch(cheatVO);
                }
            }
        }

        /// <summary>
        /// Logs success only. A failed status is ignored without output.
        /// </summary>
        private void CallbackSetResourceProductionRate(DataStatusCodeNetwork.DataStatusCodeType status, ResponseCheatNetwork message)
        {
            if (status == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                Debug.Log("Resource Production Rate for building updated.");
            }
        }

        /// <summary>
        /// Callback for SteelSet. On OK it prints the steel value now held by the own player
        /// entity.
        /// </summary>
        private void CallbackSetSteel(DataStatusCodeNetwork.DataStatusCodeType status, ResponseCheatNetwork message)
        {
            if (status == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                PlayerEntity playerEntity = StrangeBinder.GetInstance<IGameEntityService>().GetOwnPlayer();
                Debug.Log("New steel amount is: " + playerEntity.GetSteel());
            }
            else
            {
                Debug.LogWarning("Set steel Cheat Response: " + status);
            }
        }

        /// <summary>
        /// Callback for FuelSet, reporting the fuel value after the update.
        /// </summary>
        private void CallbackSetFuel(DataStatusCodeNetwork.DataStatusCodeType status, ResponseCheatNetwork message)
        {
            if (status == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                PlayerEntity playerEntity = StrangeBinder.GetInstance<IGameEntityService>().GetOwnPlayer();
                Debug.Log("New Fuel amount is: " + playerEntity.GetFuel());
            }
            else
            {
                Debug.LogWarning("Set Fuel Cheat Response: " + status);
            }
        }

        /// <summary>
        /// Callback for HcAdd, reporting the player's hard currency after the update.
        /// </summary>
        private void CallbackAddHardCurrency(DataStatusCodeNetwork.DataStatusCodeType status, ResponseCheatNetwork message)
        {
            if (status == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                PlayerEntity playerEntity = StrangeBinder.GetInstance<IGameEntityService>().GetOwnPlayer();
                Debug.Log("New hard currency amount is: " + playerEntity.GetHardCurrency());
            }
            else
            {
                Debug.LogWarning("Hard Currency Cheat Response: " + status);
            }
        }

        /// <summary>
        /// Callback for SteelAdd.
        /// </summary>
        private void CallbackAddSteel(DataStatusCodeNetwork.DataStatusCodeType status, ResponseCheatNetwork message)
        {
            if (status == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                PlayerEntity playerEntity = StrangeBinder.GetInstance<IGameEntityService>().GetOwnPlayer();
                Debug.Log("New steel amount is: " + playerEntity.GetSteel());
            }
            else
            {
                Debug.LogWarning("Add steel Cheat Response: " + status);
            }
        }

        /// <summary>
        /// Callback for FuelAdd.
        /// </summary>
        private void CallbackAddFuel(DataStatusCodeNetwork.DataStatusCodeType status, ResponseCheatNetwork message)
        {
            if (status == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                PlayerEntity playerEntity = StrangeBinder.GetInstance<IGameEntityService>().GetOwnPlayer();
                Debug.Log("New fuel amount is: " + playerEntity.GetFuel());
            }
            else
            {
                Debug.LogWarning("Add fuel Cheat Response: " + status);
            }
        }

        [CommandHandlerAttribute]
        public void UnlockAllSagaMap()
        {
            if (StrangeBinder == null)
            {
                return;
            }

            if (StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
                PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();

                if (playerEntity != null)
                {
                    SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

                    ServerCheatVO cheatVO = new ServerCheatVO();
                    cheatVO.GameEntityToken = playerEntity.GameEntityToken;
                    cheatVO.CheatName = "sagamap";
                    cheatVO.CheatType = "unlockall";
                    cheatVO.Callback = UnlockAllSagaMapCallback;

                    cheat.Dispatch(cheatVO);
                }
                else
                {
                    Debug.LogWarning("Player info not found (not logged?)");
                }
            }
            else
            {
                Debug.LogWarning("Not connected");
            }
        }

        /// <summary>
        /// On OK the saga map scene is reloaded, but only while the saga map context exists, so the
        /// map shows the new unlocks. From other scenes the change shows the next time the map
        /// opens.
        /// </summary>
        private void UnlockAllSagaMapCallback(DataStatusCodeNetwork.DataStatusCodeType status, ResponseCheatNetwork message)
        {
            if (status == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                SagaMapContextEntryPoint entryPoint = SagaMapContextEntryPoint.Instance;
                if (entryPoint != null)
                {
                    LoadSceneSignal sceneSignal = StrangeBinder.GetInstance<LoadSceneSignal>();
                    sceneSignal.Dispatch(SceneEnum.SagaMap, new Dictionary<string, object>(), false);
                }
            }
            else
            {
                Debug.LogWarning("Unlock SagaMap Response: " + status);
            }
        }

        [CommandHandlerAttribute]
        public void LockAllSagaMap()
        {
            if (StrangeBinder == null)
            {
                return;
            }

            // The local lock runs before the login check, so local levels are relocked even when
            // no server cheat can be sent.
            ISagaMapService sagaMapService = StrangeBinder.GetInstance<ISagaMapService>();
            if (sagaMapService != null)
            {
                sagaMapService.LockAllLevels();
            }


            if (StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
                PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();

                if (playerEntity != null)
                {
                    SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

                    ServerCheatVO cheatVO = new ServerCheatVO();
                    cheatVO.GameEntityToken = playerEntity.GameEntityToken;
                    cheatVO.CheatName = "sagamap";
                    cheatVO.CheatType = "lockall";
                    cheatVO.Callback = LockAllSagaMapCallback;

                    cheat.Dispatch(cheatVO);
                }
                else
                {
                    Debug.LogWarning("Player info not found (not logged?)");
                }
            }
            else
            {
                Debug.LogWarning("Not connected");
            }
        }

        /// <summary>
        /// Same reload rule as UnlockAllSagaMapCallback, used after the lock cheat.
        /// </summary>
        private void LockAllSagaMapCallback(DataStatusCodeNetwork.DataStatusCodeType status, ResponseCheatNetwork message)
        {
            if (status == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                SagaMapContextEntryPoint entryPoint = SagaMapContextEntryPoint.Instance;
                if (entryPoint != null)
                {
                    LoadSceneSignal sceneSignal = StrangeBinder.GetInstance<LoadSceneSignal>();
                    sceneSignal.Dispatch(SceneEnum.SagaMap, new Dictionary<string, object>(), false);
                }
            }
            else
            {
                Debug.LogWarning("Lock SagaMap Response: " + status);
            }
        }

        [CommandHandlerAttribute( Description = "Unlocks specific sagamap level" )]
        public void UnlockSagaLevel(int chapter, string level, string difficulty = "normal")
        {
            if (StrangeBinder == null)
            {
                return;
            }

            if (StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
                PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();

                if (playerEntity != null)
                {
                    // Dots in the level text become underscores. For example chapter 2 and level
                    // "3.1" give "sagaMapChapter2Level3_1".
                    string levelName = string.Format("sagaMapChapter{0}Level{1}", chapter, level.Replace(".", "_"));
                    BalancingModel balancingModel = StrangeBinder.GetInstance<BalancingModel>();
                    int saggaMapLevelMetaId = 100000015;
                    List<ISagamaplevelItemNodeVO> saggaMapLevels = balancingModel.GetItemsByIdMask<ISagamaplevelItemNodeVO>(saggaMapLevelMetaId);
                    // The name must match exactly, case included. A miss is reported and nothing
                    // is sent.
                    ISagamaplevelItemNodeVO theLevel = saggaMapLevels.Find(l=> { return l.Name.Equals(levelName); });
                    if(theLevel == null)
                    {
                        Debug.LogWarning("Level " + levelName + " not found");
                        return;
                    }

                    int levelID = theLevel.Id;
                    SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

                    ServerCheatVO cheatVO = new ServerCheatVO();
                    cheatVO.GameEntityToken = playerEntity.GameEntityToken;
                    cheatVO.CheatName = "sagamap";
                    cheatVO.CheatType = "unlock";
                    // The level id goes in CheatProperty, and the lowercased difficulty goes in
                    // CheatValue with CheatParam "0".
                    cheatVO.CheatProperty = levelID.ToString();

                    cheatVO.CheatValue = difficulty.ToLower();
                    cheatVO.CheatParam = "0";

                    cheatVO.Callback = UnlockSagaLevelCallback;

                    cheat.Dispatch(cheatVO);
                }
                else
                {
                    Debug.LogWarning("Player info not found (not logged?)");
                }
            }
            else
            {
                Debug.LogWarning("Not connected");
            }
        }

        /// <summary>
        /// Reloads the saga map after a successful unlock when that scene is open, the same as the
        /// other saga map callbacks.
        /// </summary>
        private void UnlockSagaLevelCallback(DataStatusCodeNetwork.DataStatusCodeType status, ResponseCheatNetwork message)
        {
            if (status == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                SagaMapContextEntryPoint entryPoint = SagaMapContextEntryPoint.Instance;
                if (entryPoint != null)
                {
                    LoadSceneSignal sceneSignal = StrangeBinder.GetInstance<LoadSceneSignal>();
                    sceneSignal.Dispatch(SceneEnum.SagaMap, new Dictionary<string, object>(), false);
                }
            }
            else
            {
                Debug.LogWarning("Unlock Saga Level Response: " + status);
            }
        }

        [CommandHandlerAttribute(Name = "qInfo", Description = "Shows all current quests info")]
        public void ShowQuestsInfo()
        {
            if(StrangeBinder == null)
            {
                return;
            }

            IQuestService questService = StrangeBinder.GetInstance<IQuestService>();
            if(questService != null)
            {
                List<IQuestModel> curConditions = questService.GetAllQuests();
                // The comparer b minus a sorts in descending order. With priorities 3 and 7, the
                // quest with 7 is listed first. The list returned by GetAllQuests is sorted in
                // place.
                curConditions.Sort(delegate (IQuestModel a, IQuestModel b)
                {
                    return b.Priority - a.Priority;
                });

                for (int i = 0; i < curConditions.Count; i++)
                {
                    IQuestModel cond = curConditions[i];
                    Debug.Log("--------------------------------------");
                    Debug.Log("QuestId: " + cond.Id);
                    Debug.Log("Name: " + cond.Name);
                    Debug.Log("Type: " + cond.Type);
                    Debug.Log("Priority: " + cond.Priority);
                    Debug.Log("CurrentValue: " + cond.CurrentValue);
                    Debug.Log("RequiredValue: " + cond.RequiredValue);
                    Debug.Log("IsComplete: " + cond.IsComplete);
                }
                Debug.Log("--------------------------------------");
            }
        }

        [CommandHandlerAttribute(Name = "qStart", Description = "Starts a specific quest")]
        public void StartQuest(int questId)
        {
            if (StrangeBinder == null)
            {
                return;
            }

            if (StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                var gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
                PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();

                if (playerEntity != null)
                {
                    SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

                    ServerCheatVO cheatVO = new ServerCheatVO();
                    cheatVO.GameEntityToken = playerEntity.GameEntityToken;
                    cheatVO.CheatName = "quest";
                    cheatVO.CheatType = DataQuestStatesNetwork.DataQuestStatesType.RUNNING.ToString();
                    cheatVO.CheatProperty = questId.ToString();
                    cheatVO.Callback = QuestCheatCallback;

                    cheat.Dispatch(cheatVO);
                }
                else
                {
                    Debug.LogWarning("Player info not found (not logged?)");
                }
            }
            else
            {
                Debug.LogWarning("Not connected");
            }
        }

        [CommandHandlerAttribute(Name = "qDone", Description = "Fullfills a specific quest")]
        public void CompleteQuest(int questId)
        {
            if (StrangeBinder == null)
            {
                return;
            }

            if (StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                var gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
                PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();

                if (playerEntity != null)
                {
                    SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

                    ServerCheatVO cheatVO = new ServerCheatVO();
                    cheatVO.GameEntityToken = playerEntity.GameEntityToken;
                    cheatVO.CheatName = "quest";
                    cheatVO.CheatType = DataQuestStatesNetwork.DataQuestStatesType.REWARDING.ToString();
                    cheatVO.CheatProperty = questId.ToString();
                    cheatVO.Callback = QuestCheatCallback;

                    cheat.Dispatch(cheatVO);
                }
                else
                {
                    Debug.LogWarning("Player info not found (not logged?)");
                }
            }
            else
            {
                Debug.LogWarning("Not connected");
            }
        }

        [CommandHandlerAttribute(Name = "qFinish", Description = "Finishes a specific quest")]
        public void FinishQuest(int questId)
        {
            if (StrangeBinder == null)
            {
                return;
            }

            if (StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                var gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
                PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();

                if (playerEntity != null)
                {
                    SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

                    ServerCheatVO cheatVO = new ServerCheatVO();
                    cheatVO.GameEntityToken = playerEntity.GameEntityToken;
                    cheatVO.CheatName = "quest";
                    cheatVO.CheatType = DataQuestStatesNetwork.DataQuestStatesType.FINISHED.ToString();
                    cheatVO.CheatProperty = questId.ToString();
                    cheatVO.Callback = QuestCheatCallback;

                    cheat.Dispatch(cheatVO);
                }
                else
                {
                    Debug.LogWarning("Player info not found (not logged?)");
                }
            }
            else
            {
                Debug.LogWarning("Not connected");
            }
        }

        /// <summary>
        /// Shared by the three quest cheats. It only logs the status, as info for OK and as a
        /// warning otherwise.
        /// </summary>
        private void QuestCheatCallback(DataStatusCodeNetwork.DataStatusCodeType status, ResponseCheatNetwork message)
        {
            if (status == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                Debug.Log("Quest Cheat Response: " + status);
            }
            else
            {
                Debug.LogWarning("Quest Cheat Response: " + status);
            }
        }

        [CommandHandlerAttribute]
        public void tPipes()
        {
            Core.Localization.Localize.DebugModeActive = !Core.Localization.Localize.DebugModeActive;
            string status = Core.Localization.Localize.DebugModeActive ? "Pipes enabled." : "Pipes disabled.";

            //force reload
            StrangeBinder.GetInstance<LanguageLoadedSignal>().Dispatch(string.Empty);
            Debug.Log(status);
        }

        [CommandHandlerAttribute]
        public void tTextIDs()
        {
            // AlwaysShowTextIds and DebugModeActive are kept opposite: showing text ids turns
            // debug mode off, and going back to localized text turns it on.
            Core.Localization.Localize.AlwaysShowTextIds = !Core.Localization.Localize.AlwaysShowTextIds;
            Debug.Log(Core.Localization.Localize.AlwaysShowTextIds ? "Localization disabled!" : "Localization enabled!");
            Core.Localization.Localize.DebugModeActive = !Core.Localization.Localize.AlwaysShowTextIds;

            //force reload
            StrangeBinder.GetInstance<LanguageLoadedSignal>().Dispatch(string.Empty);
        }


        [CommandHandlerAttribute]
        public void LocaVersion()
        {
            Debug.Log("--- Language Details ---");
            Debug.Log("  country: " + StrangeBinder.GetInstance<ILocaleModel>().LocaleCode);
            Debug.Log("  version: " + Core.Localization.Localize.LoadedVersion.Version);
            Debug.Log("  deployed: " + Core.Localization.Localize.LoadedVersion.DeployTime);

            Debug.Log("--- Locale Model ---");
            ILocaleModel localeModel = StrangeBinder.GetInstance<ILocaleModel>();
            Debug.Log("  localeCode: " + localeModel.LocaleCode);
            Debug.Log("  deviceLang: " + localeModel.DeviceLanguageCode);
            Debug.Log("  countryCode: " + localeModel.CurrentCountryCode);
            Debug.Log("------------------------");
        }

        [CommandHandlerAttribute]
        public void Lng(string languageCode)
        {
            StrangeBinder.GetInstance<SetLanguageSignal>().Dispatch(languageCode);
        }

        /// <summary>
        /// Copies the player's token into a network token: element id, entity id, and the entity
        /// type cast between the two enums by numeric value, so both enums must use the same
        /// numbers.
        /// </summary>
        public static DataBuffEntityTokenNetwork TokenNetworkFromPlayer(PlayerEntity player)
        {
            var buff = new DataBuffEntityTokenNetwork();
            buff.ElementId = player.GameEntityToken.ElementId;
            buff.EntityId = player.GameEntityToken.EntityId;
            buff.Type = new DataEntityTypeNetwork();
            buff.Type.Value = (DataEntityTypeNetwork.DataEntityTypeType)player.GameEntityToken.Type;
            return buff;
        }


        /// <summary>
        /// Static handler for Application.logMessageReceived. Only LogType.Exception entries are
        /// forwarded to the external log, and all other log types are ignored.
        /// </summary>
        private static void HandleExceptionLog(string logString, string stackTrace, LogType type)
        {
            if (type == LogType.Exception)
            {
                ExtLogVO extLogVo = new ExtLogVO("7000", "7001", logString);
                // The message is put before the stack trace and newlines become "|". For example
                // message "E" with trace "a\nb" gives "E|a|b".
                extLogVo.LogData.AddField("stackTrace", logString + "|" + stackTrace.Replace("\n", "|"));
                GGLog.LogToSplunk(extLogVo);
            }
        }

        #region helper

        /// <summary>
        /// Returns the own player's units whose balancing level item name contains the text,
        /// ignoring case. A null name returns the player's Units list itself rather than a filtered
        /// copy.
        /// </summary>
        private List<UnitEntity> GetUnitsByName(string partialUnitName)
        {
            IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
            IStaticDataService staticDataService = StrangeBinder.GetInstance<IStaticDataService>();

            PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();
            List<UnitEntity> allUnits = playerEntity.Units;
            if (partialUnitName == null)
                return allUnits;

            List<UnitEntity> unitsByNameFilter = new List<UnitEntity>();

            for (int i = 0; i < allUnits.Count; i++)
            {
                UnitEntity unit = allUnits[i];
                // Names come from each unit's current balancing level item, so the filter matches
                // level item names, not unit definition names.
                var unitLvl = staticDataService.GetItemVo(allUnits[i].BalancingLevelID);
                string n = unitLvl.Name;
                if (n.ToLower().Contains(partialUnitName.ToLower()))
                {
                    unitsByNameFilter.Add(unit);
                }
            }

            return unitsByNameFilter;
        }

        /// <summary>
        /// Same filter for the player base's defense buildings, matched against the names of their
        /// building level items. A null name returns the DefenseBuildings list itself.
        /// </summary>
        private List<BuildingEntity> GetDefenseBuildingsByName(string partialName)
        {
            IGameEntityService gameEntityService = StrangeBinder.GetInstance<IGameEntityService>();
            IStaticDataService staticDataService = StrangeBinder.GetInstance<IStaticDataService>();

            PlayerEntity playerEntity = gameEntityService.GetOwnPlayer();
            List<BuildingEntity> allUnits = playerEntity.PlayerBase.DefenseBuildings;
            if (partialName == null)
                return allUnits;

            List<BuildingEntity> unitsByNameFilter = new List<BuildingEntity>();

            for (int i = 0; i < allUnits.Count; i++)
            {
                BuildingEntity unit = allUnits[i];
                var unitLvl = staticDataService.GetItemVo(allUnits[i].BuildingLevelId);
                string n = unitLvl.Name;
                if (n.ToLower().Contains(partialName.ToLower()))
                {
                    unitsByNameFilter.Add(unit);
                }
            }

            return unitsByNameFilter;
        }

        #endregion        

        [CommandHandlerAttribute]
        public void tutShowBtn()
        {
            var singleton = TutorialPanelView.Instance;
            if (singleton != null)
                singleton.ShowInteractiveBtn(true);
        }

        [CommandHandlerAttribute]
        public void tutHideBtn()
        {
            var singleton = TutorialPanelView.Instance;
            if (singleton != null)
                singleton.ShowInteractiveBtn(false);
        }

        [CommandHandlerAttribute]
        public void tutSkip()
        {
            tutSkipTill(int.MaxValue);
        }

        [CommandHandlerAttribute]
        public void tutReset()
        {
            if (StrangeBinder == null)
            {
                return;
            }

            ITutorialDAO dao = StrangeBinder.GetInstance<ITutorialDAO>();
            dao.RemoveAll();
            ErasePlayerInfo();
        }

        [CommandHandlerAttribute( Description = "Finishes all chapters up to the specified one" )]
        public void tutSkipTill(int chapter)
        {
            TutorialModel tutorialModel = StrangeBinder.GetInstance<TutorialModel>();
            ITutorialDAO dao = StrangeBinder.GetInstance<ITutorialDAO>();

            // Stops at whichever is smaller, the chapter count or the argument. For example,
            // chapter 3 with ten chapters marks the chapters at indexes 0, 1 and 2.
            for (int i = 0; i < tutorialModel.Chapters.Count && i < chapter; i++)
            {
                dao.SaveChapterWasSeen(tutorialModel.Chapters[i].ID, true);
            }
            RestartApp();
        }

        [CommandHandlerAttribute]
        public void rateMeReset()
        {
            if (StrangeBinder == null)
            {
                return;
            }

            ITeachingsDAO dao = StrangeBinder.GetInstance<ITeachingsDAO>();
            dao.SaveTeachingWasSeen(23, false);
            com.elroria.actionRTS.teachings.controller.services.ITeachingsService service = StrangeBinder.GetInstance<com.elroria.actionRTS.teachings.controller.services.ITeachingsService>();
            service.Init();
        }

        [CommandHandlerAttribute]
        public void teachReset()
        {
            if (StrangeBinder == null)
            {
                return;
            }

            ITeachingsDAO dao = StrangeBinder.GetInstance<ITeachingsDAO>();
            dao.RemoveAll();
            com.elroria.actionRTS.teachings.controller.services.ITeachingsService service = StrangeBinder.GetInstance<com.elroria.actionRTS.teachings.controller.services.ITeachingsService>();
            service.Init();
        }

        [CommandHandlerAttribute( Description = "ID number, or empty for all" )]
        public void teachSkip(int id = 0)
        {
            if (StrangeBinder == null)
            {
                return;
            }

            ITeachingsDAO dao = StrangeBinder.GetInstance<ITeachingsDAO>();

            if (id == 0)
            {
                for (int i = 1; i <= 100; i++)
                {
                    dao.SaveTeachingWasSeen(i, true);
                }
            }
            else
            {
                dao.SaveTeachingWasSeen(id, true);
            }

            com.elroria.actionRTS.teachings.controller.services.ITeachingsService service = StrangeBinder.GetInstance<com.elroria.actionRTS.teachings.controller.services.ITeachingsService>();
            service.Init();
        }

        [CommandHandlerAttribute( Description = "Amount of pvp points to add" )]
        public void AddPvpPoints(int amount)
        {
            PlayerEntity playerEntity = StrangeBinder.GetInstance<IGameEntityService>().GetOwnPlayer();
            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found (not logged?)");
                return;
            }

            SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

            ServerCheatVO cheatVO = new ServerCheatVO();
            cheatVO.GameEntityToken = playerEntity.GameEntityToken;
            cheatVO.CheatProperty = 101000006.ToString();
            cheatVO.CheatValue = amount.ToString();
            cheatVO.Callback = CallbackAddPvpPoints;

            cheat.Dispatch(cheatVO);
        }

        /// <summary>
        /// Prints the player's pvp points after a successful add, or warns with the status.
        /// </summary>
        private void CallbackAddPvpPoints(DataStatusCodeNetwork.DataStatusCodeType status, ResponseCheatNetwork message)
        {
            if (status == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                PlayerEntity playerEntity = StrangeBinder.GetInstance<IGameEntityService>().GetOwnPlayer();
                Debug.Log("Pvp Points: " + playerEntity.GetPvpPoints());
            }
            else
            {
                Debug.LogWarning("Adding pvp points failed: " + status);
            }
        }

        [CommandHandlerAttribute( Description = "Amount of pvp points to set" )]
        public void SetPvpPoints(int amount)
        {
            PlayerEntity playerEntity = StrangeBinder.GetInstance<IGameEntityService>().GetOwnPlayer();
            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found (not logged?)");
                return;
            }

            SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

            ServerCheatVO cheatVO = new ServerCheatVO();
            cheatVO.GameEntityToken = playerEntity.GameEntityToken;
            cheatVO.CheatType = "set";
            cheatVO.CheatProperty = 101000006.ToString();
            cheatVO.CheatValue = amount.ToString();
            cheatVO.Callback = CallbackSetPvpPoints;

            cheat.Dispatch(cheatVO);
        }

        /// <summary>
        /// Callback for SetPvpPoints, with the same reporting as CallbackAddPvpPoints.
        /// </summary>
        private void CallbackSetPvpPoints(DataStatusCodeNetwork.DataStatusCodeType status, ResponseCheatNetwork message)
        {
            if (status == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                PlayerEntity playerEntity = StrangeBinder.GetInstance<IGameEntityService>().GetOwnPlayer();
                Debug.Log("Pvp Points: " + playerEntity.GetPvpPoints());
            }
            else
            {
                Debug.LogWarning("Setting pvp points failed: " + status);
            }
        }

        [CommandHandlerAttribute( Description = "Attacks a player without using the matchmaking system." )]
        public void AttackPlayer(string playerNameOrId)
        {
            var player = StrangeBinder.GetInstance<IGameEntityService>().GetOwnPlayer();
            if (player == null)
            {
                Debug.LogWarning("No local player, not logged in?");
                return;
            }

            SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

            ServerCheatVO cheatVO = new ServerCheatVO();
            cheatVO.GameEntityToken = player.GameEntityToken;
            cheatVO.CheatName = "attack";
            cheatVO.CheatType = playerNameOrId;
            cheatVO.Callback = CallbackAttackPlayer;

            cheat.Dispatch(cheatVO);
        }

        private void CallbackAttackPlayer(DataStatusCodeNetwork.DataStatusCodeType statusCode, ResponseCheatNetwork response)
        {
            if (statusCode == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                // BaseManagementBinder is read when the reply arrives, so what counts is the scene
                // at that moment, not the scene when the command was typed.
                var bm = BaseManagementBinder;
                if (bm == null)
                    Debug.LogWarning("Cheat to attack player only possible from base management.");
                else
                {
                    OpenLookingForOpponentDialogVO vo = new OpenLookingForOpponentDialogVO();
                    bm.GetInstance<OpenLookingForOpponentDialogSignal>().Dispatch(vo);
                }
            }
            else
                Debug.LogError("Cheat to attack player not successful: " + statusCode);
        }

        [CommandHandlerAttribute( Description = "Adds a new defense building of the specified balancing id." )]
        public void AddDefense(string buildingLevelXmlId, int amount = 1)
        {
            PlayerEntity playerEntity = StrangeBinder.GetInstance<IGameEntityService>().GetOwnPlayer();
            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found (not logged?)");
                return;
            }

            SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

            ServerCheatVO cheatVO = new ServerCheatVO();
            cheatVO.GameEntityToken = playerEntity.GameEntityToken;
            cheatVO.CheatName = "adddefense";
            cheatVO.CheatType = buildingLevelXmlId;
            cheatVO.CheatProperty = amount.ToString();
            cheatVO.Callback = CallbackAddDefense;

            cheat.Dispatch(cheatVO);
        }

        /// <summary>
        /// After a successful reply, GetPlayerDefenseInfoSignal is fired so the local defense data
        /// is fetched again.
        /// </summary>
        private void CallbackAddDefense(DataStatusCodeNetwork.DataStatusCodeType statusCode, ResponseCheatNetwork response)
        {
            if (statusCode == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                Debug.Log("Successful added defense: " + response);

                var signal = StrangeBinder.GetInstance<GetPlayerDefenseInfoSignal>();
                signal.Dispatch();
            }
            else
                Debug.LogError("Cheat to add defense not successful: " + statusCode);
        }

        [CommandHandlerAttribute( Description = "Sets defense tool or building to specified level. If no entity specified, all are affected." )]
        public void SetDefenseLevel(int level, string buildingName = null)
        {
            List<BuildingEntity> buildings = GetDefenseBuildingsByName(buildingName);
            if (buildings.Count == 0)
            {
                Debug.LogWarning("No building found!");
                return;
            }

            for (int i = 0; i < buildings.Count; i++)
            {
                BuildingEntity entity = buildings[i];

                SendServerCheatSignal cheat = StrangeBinder.GetInstance<SendServerCheatSignal>();

                ServerCheatVO cheatVO = new ServerCheatVO();
                cheatVO.GameEntityToken = entity.GameEntityToken;
                cheatVO.CheatName = "upgradedefense";
                cheatVO.CheatType = level.ToString();
                cheatVO.Callback = CallbackSetDefenseLevel;

                cheat.Dispatch(cheatVO);
            }

            // The count is logged right after sending, before any reply has come back.
            Debug.Log("Setting level for " + buildings.Count + " defense buildings.");
        }

        /// <summary>
        /// Each successful reply fetches the defense info again, so several buildings mean several
        /// refreshes.
        /// </summary>
        private void CallbackSetDefenseLevel(DataStatusCodeNetwork.DataStatusCodeType statusCode, ResponseCheatNetwork response)
        {
            if (statusCode == DataStatusCodeNetwork.DataStatusCodeType.OK)
            {
                Debug.Log("Successful set defense level: " + response);

                var signal = StrangeBinder.GetInstance<GetPlayerDefenseInfoSignal>();
                signal.Dispatch();
            }
            else
                Debug.LogError("Cheat to set defense level not successful: " + statusCode);
        }

        [CommandHandlerAttribute]
        public void TestShowMeObjective()
        {
            if (StrangeBinder == null)
            {
                return;
            }

            StrangeBinder.GetInstance<ShowMeQuestSignal>().Dispatch(123003009);
        }

        [CommandHandlerAttribute]
        public void NoWifiIcon()
        {
            if (StrangeBinder == null)
            {
                return;
            }

            Invoke("TestReconnection1", 3);
        }

        /// <summary>
        /// Runs 3 seconds after NoWifiIcon. It fires a client disconnect with reason DebugCheat and
        /// schedules the reconnect 5 seconds later.
        /// </summary>
        private void TestReconnection1()
        {
            StrangeBinder.GetInstance<ClientDisconnectedSignal>().Dispatch(DisconnectReason.DebugCheat);
            Invoke("TestReconnection2", 5);
        }

        private void TestReconnection2()
        {
            // Fires ClientLoggedInSignal with a locally built confirm whose status is
            // ResponseReceived, so the client acts as if the login had succeeded.
            ClientLoggedInSignal clientLoggedInSignal = StrangeBinder.GetInstance<ClientLoggedInSignal>();

            NetworkLoginConfirmVO loginConfirmVo = new NetworkLoginConfirmVO();
            loginConfirmVo.localStatus = ServerCommandStatus.ResponseReceived;

            clientLoggedInSignal.Dispatch(loginConfirmVo);
        }

        [CommandHandlerAttribute]
        public void Ltv(int hcAmount)
        {
            SetPropertyCheatSignal cheat = StrangeBinder.GetInstance<SetPropertyCheatSignal>();
            cheat.Dispatch(CheatOperationType.Set, 101003019.ToString(), hcAmount);
        }

        [CommandHandlerAttribute]
        public void Pay90D(int hcAmount)
        {
            IntervalSpentCheatSignal cheat = StrangeBinder.GetInstance<IntervalSpentCheatSignal>();
            cheat.Dispatch(hcAmount);
        }

        [CommandHandlerAttribute]
        public void ppt(float percent, int timeInSeconds)
        {
            TriggerPrivatePrimeTimeCheatSignal cheat = StrangeBinder.GetInstance<TriggerPrivatePrimeTimeCheatSignal>();
            cheat.Dispatch(percent, timeInSeconds);
        }

        [CommandHandlerAttribute]
        public void Payment(int hcAmount)
        {
            TriggerPaymentCheatSignal cheat = StrangeBinder.GetInstance<TriggerPaymentCheatSignal>();
            cheat.Dispatch(hcAmount);
        }

        [CommandHandlerAttribute]
        public void PdId()
        {
            PrimeDaysDialogView singleton = PrimeDaysDialogView.Instance;
            if (singleton != null)
            { 
                singleton.ShowPrimeDayId();
            }
        }

        [CommandHandlerAttribute]
        public void Pd(int primeDayId)
        {
            IStaticDataService staticData = StrangeBinder.GetInstance<IStaticDataService>();
            IPrimedayItemNodeVO primeDayXMLVO = staticData.GetPrimeDay(primeDayId);

            if (primeDayXMLVO == null)
            {
                Debug.LogWarning("Prime Day with given ID does not exist!");
                return;
            }

            Type type = primeDayXMLVO.GetType();
            // The fields are read from the runtime type of the returned item, public and
            // non-public instance fields alike, so no interface member list is needed.
            FieldInfo[] attributes = type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

            string message = string.Format("Xml attributes of Prime Day with ID {0}:\n", primeDayId);
            for (int i = 0; i < attributes.Length; i++)
            {
                FieldInfo field = attributes[i];
                message += string.Format("{0}: {1}\n", field.Name, field.GetValue(primeDayXMLVO));
            }

            Debug.Log(message);
        }

        [CommandHandlerAttribute]
        public void PdStart(int primeDayId)
        {
            ActivePrimeDayCheatSignal primeDayCheat = StrangeBinder.GetInstance<ActivePrimeDayCheatSignal>();
            primeDayCheat.Dispatch(primeDayId);
        }

        [CommandHandlerAttribute( Description = "Sets the number of stars of the current pvp retention chest." )]
        public void PvpRetentionChestSetStars(int starCount)
        {
            CheatPvpRetentionChestSetStarsSignal cheat = StrangeBinder.GetInstance<CheatPvpRetentionChestSetStarsSignal>();
            cheat.Dispatch(starCount);
        }

        [CommandHandlerAttribute( Description = "Sets the remaining duration of the current pvp retention chest." )]
        public void PvpRetentionChestSetTime(int remainingDuration)
        {
            CheatPvpRetentionChestSetTimeSignal cheat = StrangeBinder.GetInstance<CheatPvpRetentionChestSetTimeSignal>();
            cheat.Dispatch(remainingDuration);
        }

        [CommandHandlerAttribute(Description = "Set Retention Notification Time (last time active)")]
        public void setRetNot(int lastActiveInMinutes)
        {
            INotificationDAO dao = StrangeBinder.GetInstance<INotificationDAO>();
            Core.PushNotifications.INotificationService service = StrangeBinder.GetInstance<Core.PushNotifications.INotificationService>();

            //cancel old ones
            List<LocalNotificationLocalData> oldNotifications = dao.GetLocalNofiticationsFromType((int)LocalNotificationType.Retention);
            // Each stored retention notification is cancelled on the device by its id before the
            // DAO records are removed, so no old notification is left scheduled.
            for (int i = 0; i < oldNotifications.Count; i++)
            {
                int notificationId = oldNotifications[i].Id;
                service.CancelLocalNotification(notificationId);
            }

            dao.RemoveAllNotificationsFromType((int)LocalNotificationType.Retention);

            //create new ones
            for (int i = 0; i < 7; i++)
            {
                // Day mark i+1 is (i+1)*1440 minutes after last activity, minus the minutes
                // already passed. With 2000 minutes, day 1 gives -560 and is skipped, and day 2
                // gives 880.
                long delay = (i + 1) * 24 * 60 - lastActiveInMinutes;
                if (delay > 0)
                {
                    // Title and text use per-day localization keys, from day1 up to day7.
                    string title = Localize.Text("localnotification_retention_day" + (i + 1) + "_title");
                    string message = Localize.Text("localnotification_retention_day" + (i + 1) + "_content");

                    // The DAO record is created first so its Id can be passed to the service and
                    // cancelled by a later run.
                    LocalNotificationLocalData localNotificationLocalData = dao.CreateLocalNotification((int)LocalNotificationType.Retention);

                    // The minute delay is multiplied by 60 before it is handed to the service. In
                    // the example above, 880 minutes becomes 52800.
                    service.ScheduleDelayedLocalNotification(message, delay * 60, title, 0, localNotificationLocalData.Id);

                    GGLog.Log(string.Format("Local notification scheduled. Id: {0}, Title: {1}, Message: {2}, Delay: {3} m", localNotificationLocalData.Id, title, message, delay), LogMessageType.GameLogic);
                }
            }
        }

        [CommandHandlerAttribute(Description = "Test Local Notification.")]
        public void TestLocalNotification(string title, string message, int delay = 1)
        {
            ScheduleLocalNotificationSignal signal = StrangeBinder.GetInstance<ScheduleLocalNotificationSignal>();
            signal.Dispatch(new ScheduleLocalNotificationVO { Title = new TextLocalizeVO { TextId = title }, Message = new TextLocalizeVO { TextId = message }, Delay = delay });
        }

        [CommandHandlerAttribute( Description = "Simulates pausing the application." )]
        public void SimulateApplicationPause()
        {
            ApplicationPausedSignal pausedSignal = StrangeBinder.GetInstance<ApplicationPausedSignal>();
            pausedSignal.Dispatch(true);
        }

        [CommandHandlerAttribute( Description = "Simulates resuming the application." )]
        public void SimulateApplicationResume()
        {
            ApplicationPausedSignal pausedSignal = StrangeBinder.GetInstance<ApplicationPausedSignal>();
            pausedSignal.Dispatch(false);
        }

        [CommandHandlerAttribute( Description = "Sets the remaining construction time of the running defense building upgrade." )]
        public void SetDefenseBuildingConstructionTime(int remainingDuration)
        {
            if (DefenseBinder == null)
            {
                Debug.LogWarning("Cheat only available in defense management");
                return;
            }

            SetDefenseBuildingConstructionTimeCheatSignal cheat = DefenseBinder.GetInstance<SetDefenseBuildingConstructionTimeCheatSignal>();
            cheat.Dispatch(remainingDuration);
        }

        [CommandHandlerAttribute( Description = "Sets the remaining construction time of the running base building upgrade." )]
        public void SetBaseBuildingConstructionTime(int remainingDuration)
        {
            if (BaseManagementBinder == null)
            {
                Debug.LogWarning("Cheat only available in base management");
                return;
            }

            com.elroria.actionRTS.contexts.basemanagement.controller.signals.SetBaseBuildingConstructionTimeCheatSignal cheat = BaseManagementBinder.GetInstance<com.elroria.actionRTS.contexts.basemanagement.controller.signals.SetBaseBuildingConstructionTimeCheatSignal>();
            cheat.Dispatch(remainingDuration);
        }

        [CommandHandlerAttribute( Description = "Simulates the start of a daily point event." )]
        public void SimulatePointEventStart(int poinEventTypeId = 130000001)
        {
            // Event and league ids are fixed, the end time is 94 minutes past
            // realtimeSinceStartup, and sample rank and threshold rewards are included. At 100
            // seconds since startup, the end value is 5740.
            var pointResponse = new ResponsePointEventStartNetwork()
            {
                StatusCode = new DataStatusCodeNetwork() { Value = DataStatusCodeNetwork.DataStatusCodeType.OK },
                EventTypeId = poinEventTypeId,
                EventId = 1,
                ActiveConditionId = 134000000,
                EventEndTimestamp = (int)(Time.realtimeSinceStartup + (60 * 94)),
                LeagueId = 135000000,
                RankRewards = new List<DataPointEventRankRewardNetwork>() {
                    new DataPointEventRankRewardNetwork { XmlId = 101003002, Amount = 322, RequiredRank = 100 },
                    new DataPointEventRankRewardNetwork { XmlId = 101000001, Amount = 122, RequiredRank = 10 },
                    new DataPointEventRankRewardNetwork { XmlId = 101003001, Amount = 1000, RequiredRank = 1 }
                },
                ThresholdRewards = new List<DataPointEventThresholdRewardNetwork>() {
                    new DataPointEventThresholdRewardNetwork { XmlId = 101000002, Amount = 544, RequiredPoints = 10 },
                    new DataPointEventThresholdRewardNetwork { XmlId = 101000003, Amount = 322, RequiredPoints = 100 },
                    new DataPointEventThresholdRewardNetwork { XmlId = 101000001, Amount = 30, RequiredPoints = 1000 },
                    new DataPointEventThresholdRewardNetwork { XmlId = 101003001, Amount = 777, RequiredPoints = 10000 },
                    new DataPointEventThresholdRewardNetwork { XmlId = 101000001, Amount = 33321, RequiredPoints = 100000 },
                    new DataPointEventThresholdRewardNetwork { XmlId = 101003002, Amount = 166122, RequiredPoints = 1000000 }
                }

            };

            ServerMessageReceivedSignal dispatcher = StrangeBinder.GetInstance<ServerMessageReceivedSignal>();
            // The message is serialized with ToBytes and sent under message id 57, the same way a
            // message received from the server is delivered.
            dispatcher.Dispatch(57, pointResponse.ToBytes());
        }

        [CommandHandlerAttribute( Description = "Simulates the end of a daily point event." )]
        public void SimulatePointEventEnd(int poinEventTypeId = 130000001)
        {
            IPointEventService service = StrangeBinder.GetInstance<IPointEventService>();
            IPointEventModel pointEventModel = service.GetPointEventByType(poinEventTypeId);
            service.RemovePointEvent(pointEventModel);

            PointEventRemovedSignal dispatcher = StrangeBinder.GetInstance<PointEventRemovedSignal>();
            dispatcher.Dispatch(pointEventModel);
        }

        [CommandHandlerAttribute( Description = "Simulates receiving some dummy point reward for the point event." )]
        public void SimulatePointEventPointRewardsReceived(int poinEventTypeId = 130000001)
        {
            DataGenericRewardTypeNetwork.DataGenericRewardTypeType rewardType = DataGenericRewardTypeNetwork.DataGenericRewardTypeType.DailyPointEventThresholdReward;
            // The reward type follows the event type id: 130000002 selects weekly, 130000003
            // selects alliance, and any other id, including the default, stays daily.
            if (poinEventTypeId == 130000002)
            {
                rewardType = DataGenericRewardTypeNetwork.DataGenericRewardTypeType.WeeklyPointEventThresholdReward;
            }
            else if (poinEventTypeId == 130000003)
            {
                rewardType = DataGenericRewardTypeNetwork.DataGenericRewardTypeType.AlliancePointEventThresholdReward;
            }

            var pointResponse = new ResponseGenericRewardNetwork()
            {
                StatusCode = new DataStatusCodeNetwork() { Value = DataStatusCodeNetwork.DataStatusCodeType.OK },
                Type = new DataGenericRewardTypeNetwork() { Value = rewardType },
                Rewards = new List<DataCfgRewardNetwork>() {
                    new DataCfgRewardNetwork { XmlId = 101000002, Amount = 1234 },
                },
                AdditionalParameters = JsonConvert.SerializeObject(new MightPointThresholdRewardsInfo { RequiredPoints = 3000 })
            };

            ServerMessageReceivedSignal dispatcher = StrangeBinder.GetInstance<ServerMessageReceivedSignal>();
            // Sent as message id 56, the same id the rank reward simulation uses.
            dispatcher.Dispatch(56, pointResponse.ToBytes());
        }

        [CommandHandlerAttribute( Description = "Simulates receiving some dummy rank rewards for the point event." )]
        public void SimulatePointEventRankRewardsReceived(int poinEventTypeId = 130000001)
        {
            DataGenericRewardTypeNetwork.DataGenericRewardTypeType rewardType = DataGenericRewardTypeNetwork.DataGenericRewardTypeType.DailyPointEventRankReward;
            if (poinEventTypeId == 130000002)
            {
                rewardType = DataGenericRewardTypeNetwork.DataGenericRewardTypeType.WeeklyPointEventRankReward;
            }
            else if (poinEventTypeId == 130000003)
            {
                rewardType = DataGenericRewardTypeNetwork.DataGenericRewardTypeType.AlliancePointEventRankReward;
            }

            var pointResponse = new ResponseGenericRewardNetwork()
            {
                StatusCode = new DataStatusCodeNetwork() { Value = DataStatusCodeNetwork.DataStatusCodeType.OK },
                Type = new DataGenericRewardTypeNetwork() { Value = rewardType },
                Rewards = new List<DataCfgRewardNetwork>() {
                    new DataCfgRewardNetwork { XmlId = 101000001, Amount = 511 },
                    new DataCfgRewardNetwork { XmlId = 119001003, Amount = 10 },
                    new DataCfgRewardNetwork { XmlId = 101000006, Amount = 655 },
                    new DataCfgRewardNetwork { XmlId = 101003001, Amount = 99999 },
                },
                AdditionalParameters = JsonConvert.SerializeObject(new MightPointRankRewardsInfo { EarnedPoints = 3220, RequiredRanks = new List<int>() { 100, 10, 10, 1 } })
            };

            ServerMessageReceivedSignal dispatcher = StrangeBinder.GetInstance<ServerMessageReceivedSignal>();
            dispatcher.Dispatch(56, pointResponse.ToBytes());
        }

        [CommandHandlerAttribute( Description = "Set Daily Point Event Points" )]
        public void PointsDailySet(int points)
        {
            var cmd = StrangeBinder.GetInstance<SetPointEventPointsCheatSignal>();

            cmd.Dispatch(CheatOperationType.Set, 130000001.ToString(), points);
        }

        [CommandHandlerAttribute( Description = "Add Daily Point Event Points" )]
        public void PointsDailyAdd(int points)
        {
            var cmd = StrangeBinder.GetInstance<SetPointEventPointsCheatSignal>();

            cmd.Dispatch(CheatOperationType.Add, 130000001.ToString(), points);
        }

        [CommandHandlerAttribute( Description = "Fill Daily Point Event highscores with dummy data" )]
        public void PointsDailyFillHighscore()
        {
            var cmd = StrangeBinder.GetInstance<FillHighscoreCheatSignal>();

            cmd.Dispatch(DataHighscoresNetwork.DataHighscoresType.DailyPointEvent);
        }

        [CommandHandlerAttribute( Description = "A cheat that fills my current alliance (I'm in) with existing players to the max (if possible)" )]
        public void AllianceFill()
        {
            var cmd = StrangeBinder.GetInstance<CheatAllianceFillSignal>();

            cmd.Dispatch();
        }

        [CommandHandlerAttribute( Description = "A cheat where all players on this test server leaves their alliance to get rid of all alliances" )]
        public void AlliancePurge()
        {
            var cmd = StrangeBinder.GetInstance<CheatAlliancePurgeSignal>();

            cmd.Dispatch();
        }

        [CommandHandlerAttribute( Description = "Cheat to display the Native Save Game UI from Google Game Service" )]
        public void ShowSaves()
        {
            IGoogleGameServicesService googleServices = StrangeBinder.GetInstance<IGoogleGameServicesService>();
            googleServices.ShowSaveGamesUI();
        }

        [CommandHandlerAttribute( Description = "Cheat to display the Native Achievements UI from Google Game Service" )]
        public void Achievements()
        {
            IGoogleGameServicesService googleServices = StrangeBinder.GetInstance<IGoogleGameServicesService>();
            googleServices.ShowAchievementsUI();
        }

        [CommandHandlerAttribute( Description = "Cheat to force the game to be saved now" )]
        public void Save()
        {
            IGoogleGameServicesService googleServices = StrangeBinder.GetInstance<IGoogleGameServicesService>();
            googleServices.SavePlayerGame(delegate (bool success)
            {
                Debug.Log("Is Game Saved: " + success);
            });
        }

        [CommandHandlerAttribute( Description = "Cheat to force the game to be deleted now" )]
        public void Delete()
        {
            GoogleGameServicesService googleServices = StrangeBinder.GetInstance<IGoogleGameServicesService>() as GoogleGameServicesService;
            if (googleServices != null)
            {
                googleServices.DeleteSavedGame();
            }
        }

        [CommandHandlerAttribute( Description = "Cheat to force the game to be restored now" )]
        public void Restore()
        {
            GoogleGameServicesService googleServices = StrangeBinder.GetInstance<IGoogleGameServicesService>() as GoogleGameServicesService;
            if (googleServices != null)
            {
                googleServices.RestoreSavedGame(googleServices.CurrentPlayerSavedGameMetadata, delegate (bool restoreSuccess)
                {
                    Debug.Log("Game Restore Status: " + restoreSuccess);

                    if (restoreSuccess)
                    {
                        // The dialog is forced to the foreground. The reset scene loads only when
                        // its action runs, with the third LoadSceneSignal argument set to true
                        // here, unlike the other scene switches in this class.
                        StrangeBinder.GetInstance<OpenDialogSignal>().Dispatch(new OpenDialogVO(new ScreenIdentifier("SaveGameRestoredDialog", "Default"), new SaveGameRestoredDialogPropertiesVO(() =>
                        {
                            StrangeBinder.GetInstance<LoadSceneSignal>().Dispatch(SceneEnum.Reset, new Dictionary<string, object>(), true);
                        })), DialogPriority.ForceForeground);
                    }
                });
            }
        }
    }
}
