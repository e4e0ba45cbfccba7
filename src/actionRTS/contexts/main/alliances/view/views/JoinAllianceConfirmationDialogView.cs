/*
 * Asks the player to confirm joining an alliance. Init stores the callback and blanks the details.
 * SetAllianceInfo fills the name and member capacity from the list entry, and SetAllianceDetails
 * fills the leader, average PvP points, description and current member count from the public-info
 * response, so the dialog can be shown before that response arrives. The close and back buttons
 * share one handler, and the join button runs that handler and then the stored callback.
 */
#region

using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.alliances.vos;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace com.elroria.actionRTS.contexts.main.alliances.view.views
{
    public class JoinAllianceConfirmationDialogView : DialogScreenView
    {
        [SerializeField]
        protected Text AllianceName;
        [SerializeField]
        protected NumberLocalizer AveragePvpPoints;
        [SerializeField]
        protected Button CloseButton;
        [SerializeField]
        protected Button BackButton;
        [SerializeField]
        protected Button JoinButton;
        [SerializeField]
        protected Text Description;
        [SerializeField]
        protected Text LeaderName;
        [SerializeField]
        protected NumberProgressLocalizer MemberCount;
        /// <summary>
        /// Set by Init; when it is null, pressing join only runs the close handler.
        /// </summary>
        private System.Action confirmationCallbackAction;

        public void Init(System.Action confirmationCallback)
        {
            confirmationCallbackAction = confirmationCallback;
            LeaderName.text = string.Empty;
            AveragePvpPoints.Value = 0;
            Description.text = string.Empty;
            MemberCount.Value = 0;
        }

        public void SetAllianceDetails(GetAlliancePublicInfoConfirmVO confirmVo)
        {
            LeaderName.text = confirmVo.LeaderName;
            AveragePvpPoints.Value = confirmVo.AveragePvpPoints;
            Description.text = confirmVo.Description;
            MemberCount.Value = confirmVo.CurrentMemberCount;
        }

        public void SetAllianceInfo(AllianceEntryVO allianceInfo)
        {
            AllianceName.text = allianceInfo.Name;
            MemberCount.MaxValue = allianceInfo.MaxMemberCount;
        }

        /// <summary>
        /// Base Awake runs first, so the DialogScreenView setup is done before the buttons are
        /// wired.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            CloseButton.onClick.AddListener(OnCloseButtonClicked);
            BackButton.onClick.AddListener(OnCloseButtonClicked);
            JoinButton.onClick.AddListener(OnJoinButtonClicked);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
            BackButton.onClick.RemoveListener(OnCloseButtonClicked);
            JoinButton.onClick.RemoveListener(OnJoinButtonClicked);
        }

        private void OnJoinButtonClicked()
        {
            // The close handler runs first and the callback second, so the callback runs after the
            // dialog has handled its own close.
            OnCloseButtonClicked();
            
            if (confirmationCallbackAction != null)
            {
                confirmationCallbackAction();
            }
        }
    }
}
