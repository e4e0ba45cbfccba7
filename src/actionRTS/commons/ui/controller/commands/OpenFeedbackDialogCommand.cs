/*
 * Opens the feedback dialog in the foreground. The dialog receives a one-line version string that
 * combines a fixed client label, the balancing data version, the player id and the current zone
 * id. An optional navigation callback from the request is forwarded to the dialog.
 */
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.gameEntity.model;
using com.elroria.network.model;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
    public class OpenFeedbackDialogCommand : Command
    {
        public OpenFeedbackDialogCommand()
        { }

        [Inject]
        public OpenFeedbackDialogVO OpenFeedbackDialogVO { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }
        
        [Inject]
        public BalancingModel BalancingModel { get; set; }

        [Inject]
        public IServerConfigurationModel ServerConfigModel { get; set; }

        [Inject]
        public IPlayerDAO PlayerDAO { get; set; }

        public override void Execute()
        {
            FeedbackDialogPropertiesVO feedbackDialogProperties = new FeedbackDialogPropertiesVO();

            var playerLoginInfo = PlayerDAO.GetPlayerLoginInfo();
            // Without login info, the player id falls back to 0, so the string reads "Player ID 0"
            // instead of failing.
            int playerId = playerLoginInfo == null ? 0 : playerLoginInfo.PlayerId;
            string version = "Client ver. 1.7.0 Item XML ver. " + BalancingModel.VersionInfoVO.Version
                             + " Player ID " + playerId + " Zone ID " + ServerConfigModel.CurrentServerInstance.ZoneId;

            feedbackDialogProperties.Version = version;

            // The callback is copied only when it is set; otherwise the property keeps the value
            // the new properties object was created with.
            if (OpenFeedbackDialogVO.CallbackNavigationSystem != null)
            {
                feedbackDialogProperties.CallbackNavigationSystem = OpenFeedbackDialogVO.CallbackNavigationSystem;
            }

            OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("FeedbackDialog", "Default"), feedbackDialogProperties),
                DialogPriority.ForceForeground);
        }
    }
}
