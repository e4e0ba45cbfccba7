/*
 * Bridges RankingDialogView and the ranking request and confirm signals. View events become
 * outgoing requests: AddMoreEntries becomes a player or alliance page request for the view's
 * current ranking and bracket, and UpdatePlayerInfo becomes a request for the own player's entry.
 * The three confirm signals carry replies back; successful ones go to the view and failures are
 * only logged. View.Init raises both view events synchronously, so the first requests reach these
 * handlers only if they are already attached when OnPropertiesUpdate runs.
 */
using com.elroria.actionRTS.contexts.common.view.mediators.vos;
using com.elroria.actionRTS.contexts.common.view.views;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.rankings.controller.commands.network;
using com.elroria.actionRTS.contexts.main.rankings.controller.signals;
using com.elroria.actionRTS.contexts.main.rankings.controller.signals.vos;
using com.elroria.actionRTS.contexts.main.rankings.enums;
using com.elroria.actionRTS.contexts.main.rankings.view.mediators.vos;
using com.elroria.actionRTS.contexts.main.rankings.view.signals;
using com.elroria.actionRTS.contexts.main.rankings.view.signals.vos;
using com.elroria.actionRTS.contexts.main.rankings.view.views;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.contexts.main.rankings.view.mediators
{
    public class RankingDialogMediator : DialogMediator<RankingDialogView, RankingDialogPropertiesVO>
    {
        [Inject]
        public GetOwnPlayerRankingInfoConfirmSignal GetOwnPlayerRankingInfoConfirmSignal { get; set; }
        [Inject]
        public GetOwnPlayerRankingInfoSignal GetOwnPlayerRankingInfoSignal { get; set; }
        [Inject]
        public GetPlayerRankingInfoConfirmSignal GetPlayerRankingInfoConfirmSignal { get; set; }
        [Inject]
        public GetPlayerRankingInfoSignal GetPlayerRankingInfoSignal { get; set; }

        [Inject]
        public GetAllianceRankingInfoConfirmSignal GetAllianceRankingInfoConfirmSignal { get; set; }
        [Inject]
        public GetAllianceRankingInfoSignal GetAllianceRankingInfoSignal { get; set; }

        /// <summary>
        /// Each subscription here has a matching removal in OnDialogRemove. Adding one without the
        /// other leaves a handler on a signal after the dialog is gone.
        /// </summary>
        protected override void OnDialogRegister()
        {
            View.AddMoreEntries += OnAddMoreEntries;
            View.UpdatePlayerInfo += OnUpdatePlayerInfo;
            GetOwnPlayerRankingInfoConfirmSignal.AddListener(OnGetOwnPlayerRankingInfoConfirm);
            GetPlayerRankingInfoConfirmSignal.AddListener(OnGetPlayerRankingInfoConfirm);
            GetAllianceRankingInfoConfirmSignal.AddListener(OnGetAllianceRankingInfoConfirm);
        }

        protected override void OnDialogRemove()
        {
            View.AddMoreEntries -= OnAddMoreEntries;
            View.UpdatePlayerInfo -= OnUpdatePlayerInfo;
            GetOwnPlayerRankingInfoConfirmSignal.RemoveListener(OnGetOwnPlayerRankingInfoConfirm);
            GetPlayerRankingInfoConfirmSignal.RemoveListener(OnGetPlayerRankingInfoConfirm);
            GetAllianceRankingInfoConfirmSignal.RemoveListener(OnGetAllianceRankingInfoConfirm);
        }

        /// <summary>
        /// Hands the dialog inputs to the view. Init selects the first ranking and so triggers the
        /// first page request through OnAddMoreEntries.
        /// </summary>
        protected override void OnPropertiesUpdate(RankingDialogPropertiesVO properties)
        {
            View.Init(properties.PlayerId, properties.ScorePropertyId, properties.AvailableRankings);
        }

        /// <summary>
        /// Picks the request signal by ranking type. AlliancePointEvent goes to the alliance
        /// signal; every other type, including None when no ranking is selected, goes to the player
        /// signal. Both requests carry the view's current type and bracket so a reply can be
        /// matched to the ranking it was asked for. startRank is 0 for the first page of a newly
        /// shown ranking.
        /// </summary>
        private void OnAddMoreEntries(int startRank)
        {
            if (View.RankingType == RankingType.AlliancePointEvent)
            {
                GetAllianceRankingInfoSignal.Dispatch(new GetAllianceRankingInfoVO
                {
                    RankingType = View.RankingType,
                    LevelBracketId = View.BracketId,
                    StartRank = startRank,
                });
            }
            else
            {
                GetPlayerRankingInfoSignal.Dispatch(new GetPlayerRankingInfoVO
                {
                    RankingType = View.RankingType,
                    LevelBracketId = View.BracketId,
                    StartRank = startRank,
                });
            }
        }

        /// <summary>
        /// Only Success updates the view; any other status leaves the player panel showing whatever
        /// it last showed.
        /// </summary>
        private void OnGetOwnPlayerRankingInfoConfirm(GetOwnPlayerRankingInfoConfirmVO vo, CommandStatusEnum responseStatus)
        {
            switch (responseStatus)
            {
                case CommandStatusEnum.Success:
                    View.SetPlayerInfo(vo.PlayerInfo);
                    break;
                default:
                    GGLog.LogError("GetOwnPlayerRankingInfo confirm error: " + responseStatus, LogMessageType.UserInterface);
                    break;
            }

        }

        /// <summary>
        /// Successful pages go to View.AddRankings, which drops them if the user has since moved to
        /// another ranking type or bracket.
        /// </summary>
        private void OnGetPlayerRankingInfoConfirm(GetPlayerRankingInfoConfirmVO vo, CommandStatusEnum responseStatus)
        {
            switch (responseStatus)
            {
                case CommandStatusEnum.Success:
                    View.AddRankings(vo.RankingType, vo.LevelBracketId, vo.RankingSize, vo.Entries);
                    break;
                default:
                    GGLog.LogError("GetPlayerRankingInfo confirm error: " + responseStatus, LogMessageType.UserInterface);
                    break;
            }
        }

        /// <summary>
        /// Same handling as player pages, and the view applies the same type and bracket check.
        /// </summary>
        private void OnGetAllianceRankingInfoConfirm(GetAllianceRankingInfoConfirmVO vo, CommandStatusEnum responseStatus)
        {
            switch (responseStatus)
            {
                case CommandStatusEnum.Success:
                    View.AddRankings(vo.RankingType, vo.LevelBracketId, vo.RankingSize, vo.Entries);
                    break;
                default:
                    GGLog.LogError("GetAllianceRankingInfo confirm error: " + responseStatus, LogMessageType.UserInterface);
                    break;
            }
        }

        /// <summary>
        /// Asks for the own player's entry in the ranking type currently shown.
        /// </summary>
        private void OnUpdatePlayerInfo()
        {
            GetOwnPlayerRankingInfoSignal.Dispatch(View.RankingType);
        }
    }
}
