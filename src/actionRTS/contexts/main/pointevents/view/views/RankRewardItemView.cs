/*
 * Shows a rank reward's required rank and whether the current rank reaches it. Both setters store
 * their value and refresh the indicator, so they can be called in either order.
 */
using com.elroria.actionRTS.localization.view.views;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.pointevents.view.views
{
    public class RankRewardItemView : MonoBehaviour
    {
        [SerializeField, Tooltip("Indicator which shows up when the required rank is currently reached")]
        protected GameObject ActiveIndicator;
        [SerializeField]
        protected NumberLocalizer RequiredRank;

        private int currentRank;
        private int requiredRank;

        public void SetCurrentRank(int rank)
        {
            currentRank = rank;
            UpdateActiveIndicator();
        }

        public void SetRequiredRank(int rank)
        {
            requiredRank = rank;
            if (requiredRank > 0)
            {
                RequiredRank.gameObject.SetActive(true);
                RequiredRank.WrappingText = requiredRank == 1 ? "event_generic_ranking_rankOne" : "event_generic_ranking_topRanks";
                RequiredRank.Value = requiredRank;
            }
            else
            {
                RequiredRank.gameObject.SetActive(false);
            }
            UpdateActiveIndicator();
        }

        private void UpdateActiveIndicator()
        {
            if (ActiveIndicator != null)
            {
                // The indicator is active only when currentRank is from 1 to requiredRank; with a
                // requirement of 10, rank 4 is active while rank 11 or 0 is not. An unassigned
                // indicator is skipped.
                ActiveIndicator.SetActive(!(currentRank <= 0 || currentRank > requiredRank));
            }
        }
    }
}
