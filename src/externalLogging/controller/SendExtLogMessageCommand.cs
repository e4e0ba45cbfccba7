/*
 * Sends one external log entry as an HTTP POST form. The injected ExtLogVO is the
 * SendExtLogMessageSignal payload. If it equals the last entry sent within the service's cooldown,
 * it is dropped. Otherwise it is recorded as last sent, extended with build, device, hardware,
 * player and session fields, and posted.
 */
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.utils;
using com.elroria.actionRTS.contexts.main.utils.vos;
using com.elroria.actionRTS.dao;
using com.elroria.assetbundle.locale.model;
using com.elroria.actionRTS.ui.controller.services;
using com.elroria.actionRTS.tutorial.controller.services;
using com.elroria.environment.environments;
using com.elroria.externalLogging.controller.services;
using com.elroria.externalLogging.vos;
using com.elroria.network.model;
using strange.extensions.command.impl;
using strange.extensions.injector;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace com.elroria.externalLogging.controller
{
    public class SendExtLogMessageCommand : Command
    {
        [Inject]
        public IPlayerDAO PlayerDAO { get; set; }

        [Inject]
        public IServerConfigurationModel ServerConfigModel { get; set; }

        [Inject]
        public IEnvironment Environment { get; set; }

        [Inject]
        public IDeviceInfoModel DeviceInfoModel { get; set; }

        [Inject]
        public ILocaleModel LocaleModel { get; set; }

        [Inject]
        public ISceneModel SceneModel { get; set; }

        [Inject]
        public IDialogService DialogService { get; set; }

        [Inject]
        public IExtLogService ExtLogService { get; set; }

        [Inject]
        public ITutorialService TutorialService { get; set; }

        [Inject]
        public ExtLogVO ExtLogVO { get; set; }

        public override void Execute()
        {
            // Checked before StoreLog, so a dropped repeat does not restart the cooldown. With the
            // 10-second cooldown and a first send at 0 s, a repeat at 4 s is dropped and one at 12
            // s is sent.
            if (ExtLogService.IsDuplicateLog(ExtLogVO))
            {
                return;
            }
            // The entry is stored as sent before the request starts, so it counts for the
            // duplicate check even if the request fails.
            ExtLogService.StoreLog(ExtLogVO);
            AddAdditionalData();
            // The WWW request is started but not kept or awaited, so its response and any error
            // are never read.
            new WWW("https://logging.fileserver.example", ExtLogVO.LogData);
        }

        /// <summary>
        /// Appends fields to the VO's own WWWForm, so they travel in the same posted form as the
        /// caller's fields.
        /// </summary>
        private void AddAdditionalData()
        {
            WWWForm logData = ExtLogVO.LogData;
            logData.AddField("clientVersion", Application.version);
            logData.AddField("deviceType", DeviceInfoModel.ProductModel);
            logData.AddField("isDebugVersion", Debug.isDebugBuild.ToString());
            logData.AddField("cpu", SystemInfo.processorType);
            logData.AddField("gpu", SystemInfo.graphicsDeviceName);
            logData.AddField("gpu_mem", SystemInfo.graphicsMemorySize);
            logData.AddField("mem_size", SystemInfo.systemMemorySize);
            logData.AddField("os", SystemInfo.operatingSystem);
            // The player, instance, network and game ids all come from one PINGVO, built from the
            // player DAO, the server configuration and the injected environment.
            PINGVO pingVo = PINGBuilder.CreatePINGVO(PlayerDAO, ServerConfigModel, Environment);
            logData.AddField("playerId", pingVo.PlayerId);
            logData.AddField("instance", pingVo.InstanceId);
            logData.AddField("networkId", pingVo.NetworkId);
            logData.AddField("gameId", pingVo.GameId);
            logData.AddField("connectionType", DeviceInfoModel.ConnectionType.ToString());
            logData.AddField("countrCode", LocaleModel.CurrentCountryCode);
            // Flags are sent as 1 or 0, not as booleans.
            logData.AddField("firstLoadInSession", StaticSessionModel.IsLoadedForTheFirstTime ? 1 : 0);
            logData.AddField("firstSessionAfterUpdate", StaticSessionModel.IsFirstSessionAfterUpdate ? 1 : 0);
            // Only sub-error 7001, in the Generic 7000 range, gets the tutorial, scene and dialog
            // context fields.
            if (ExtLogVO.SubErrorID == "7001")
            {
                // isInTutorial is the inverse of TutorialFinished: 1 while the tutorial is
                // unfinished.
                logData.AddField("isInTutorial", TutorialService.TutorialFinished() ? 0 : 1);
                logData.AddField("scene", SceneModel.ActiveScene.ToString());
                // With no open dialog the field is still sent as "None", so for this sub-error the
                // form always has a dialog key.
                if (DialogService.CurrentDialog != null)
                {
                    logData.AddField("dialog", DialogService.CurrentDialog.Id.AssetId);
                }
                else
                {
                    logData.AddField("dialog", "None");
                }
            }
        }
    }
}
