/*
 * Mediates the point-event dialog. It subscribes to four view events and to the ranking-info
 * confirm signal on register, and removes exactly the same five handlers on remove. Each property
 * update, and each tab switch, maps the selected event id to a ranking type and requests the
 * player's own ranking info. The reply arrives asynchronously through the confirm signal, and on
 * success it sets the shown rank bracket. The alliance button is gated on player level: if the
 * level is high enough the dialog closes and the alliance dialog opens, otherwise a localized
 * level-requirement alert is shown. Show-me and ranking buttons are turned into signal dispatches.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.ui;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.pointevents.controller.services.api;
using com.elroria.actionRTS.contexts.main.pointevents.view.views;
using com.elroria.actionRTS.contexts.main.rankings.controller.signals;
using com.elroria.actionRTS.contexts.main.rankings.controller.signals.vos;
using com.elroria.actionRTS.contexts.main.rankings.enums;
using com.elroria.actionRTS.contexts.main.rankings.view.signals;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.signals.vos;
using com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.view.views;

namespace com.elroria.actionRTS.contexts.main.pointevents.view.mediators
{
    public class PointEventDialogMediator : DialogMediator<PointEventDialogView, PointEventDialogPropertiesVO>
    {
        [Inject]
        public GetOwnPlayerRankingInfoConfirmSignal GetOwnPlayerRankingInfoConfirmSignal { get; set; }

        [Inject]
        public GetOwnPlayerRankingInfoSignal GetOwnPlayerRankingInfoSignal { get; set; }

        [Inject]
        public OpenRankingDialogSignal OpenRankingDialogSignal { get; set; }

        [Inject]
        public ShowMeSignal ShowMeSignal { get; set; }
        
        [Inject]
        public IAllianceService AllianceService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IPointEventService PointEventService { get; set; }
		
        [Inject]
        public OpenAllianceDialogSignal OpenAllianceDialogSignal { get; set; }

        [Inject]
        public ShowTextAlertSignal ShowTextAlertSignal { get; set; }

        protected override void OnDialogRegister()
        {
            View.ShowMe += OnShowMe;
            View.ShowRanking += OnShowRanking;
	        View.AllianceClicked += OnAlliancePressed;
            View.TabSwitched += OnTabSwitched;

            // The confirm listener stays attached while the dialog is registered, so every
            // ranking-info reply is handled here, including replies to requests this dialog did
            // not make.
            GetOwnPlayerRankingInfoConfirmSignal.AddListener(OnGetOwnPlayerRankingInfoConfirm);
        }

        /// <summary>
        /// An id not in the service switch yields RankingType.None, and that is still dispatched as
        /// a request.
        /// </summary>
        private void OnTabSwitched(int eventId)
        {
            RankingType type = PointEventService.GetRankingTypeByEventId(eventId);
            GetOwnPlayerRankingInfoSignal.Dispatch(type);
        }

        protected override void OnDialogRemove()
        {
            View.ShowMe -= OnShowMe;
            View.ShowRanking -= OnShowRanking;
            View.AllianceClicked -= OnAlliancePressed;
            View.TabSwitched -= OnTabSwitched;

            // Removing the listener here keeps a closed dialog from receiving later ranking
            // replies.
            GetOwnPlayerRankingInfoConfirmSignal.RemoveListener(OnGetOwnPlayerRankingInfoConfirm);
        }

        protected override void OnPropertiesUpdate(PointEventDialogPropertiesVO newScreenProperties)
        {
            View.Init(newScreenProperties);

            // Same mapping as a tab switch, so opening the dialog loads the rank for the initially
            // selected event type.
            RankingType type = PointEventService.GetRankingTypeByEventId(newScreenProperties.SelectedPointEventTypeId);
            GetOwnPlayerRankingInfoSignal.Dispatch(type);
        }

        private void OnGetOwnPlayerRankingInfoConfirm(GetOwnPlayerRankingInfoConfirmVO vo, CommandStatusEnum status)
        {
            // Failed requests leave the previously shown rank unchanged.
            if (status == CommandStatusEnum.Success)
            {
                View.SetCurrentRank(vo.PlayerInfo.RankBracket);
            }
        }

        private void OnAlliancePressed()
        {
            int requiredLevel = AllianceService.GetRequiredPlayerLevel();
            // Equal levels pass; for example a required level of 10 with the player at level 10
            // opens the alliance dialog.
            bool levelCheck = requiredLevel <= GameEntityService.GetOwnPlayer().GetCurrentLevel();

            if (levelCheck)
            {
                // The point-event dialog is closed before the alliance dialog is requested.
                Close();
                OpenAllianceDialogSignal.Dispatch(new OpenAllianceDialogVO());
            }
            else
            {
                // The required level is given to the localized text through the {PLAYERLEVEL}
                // placeholder in the hashtable.
                ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Localized,
                    "generic_information_levelRequirement", new System.Collections.Hashtable { { "{PLAYERLEVEL}", requiredLevel } }));
            }
        }

        private void OnShowMe(ConditionType conditionType, int targetId)
        {
            // The target id goes in the generic Data field of the show-me VO together with the
            // condition type.
            ShowMeSignal.Dispatch(new ShowMeVO { ConditionType = conditionType, Data = targetId });
        }

        private void OnShowRanking(int eventTypeId)
        {
            RankingType rankingType;
            // Uses the same id-to-ranking mapping as PointEventService.GetRankingTypeByEventId,
            // written out inline; the two have to be kept in sync if ids change.
            switch (eventTypeId)
            {
                case 130000001:
                    rankingType = RankingType.DailyMightPoints;
                    break;
                case 130000002:
                    rankingType = RankingType.WeeklyMightPoints;
                    break;
                case 130000003:
                    rankingType = RankingType.AlliancePointEvent;
                    break;
                default:
                    rankingType = RankingType.None;
                    break;
            }
            
            OpenRankingDialogSignal.Dispatch(rankingType);
        }
    }
}
