/*
 * Star-rating dialog view. Awake wires the five star buttons and the OK and close buttons, hides
 * all star images, and disables OK. A star click records the rating, lights that many stars and
 * enables OK. OK reports the rating, and close reports a bare close, through the callbacks the
 * mediator sets with Init.
 */
using System;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.rateme.view.views
{
    public class RateMeDialogView : DialogScreenView
    {
        /// <summary>
        /// Stars and ButtonStars must each hold at least this many entries, or the loops and
        /// listener setup in Awake throw.
        /// </summary>
        private const int MAX_STARS = 5;

        public GameObject[] Stars;
        public Button[] ButtonStars;
        public Button ButtonClose;
        public Button ButtonOk;

        /// <summary>
        /// Zero means no star picked yet; valid picks are 1 to 5.
        /// </summary>
        private int rating;

        protected override void Awake()
        {
            base.Awake();

            ButtonOk.onClick.AddListener(OnButtonOk);
            ButtonClose.onClick.AddListener(OnButtonClose);

            for (int i = 0; i < MAX_STARS; i++) {
                Stars[i].SetActive(false);
            }

            ButtonStars[0].onClick.AddListener(OnStar1Clicked);
            ButtonStars[1].onClick.AddListener(OnStar2Clicked);
            ButtonStars[2].onClick.AddListener(OnStar3Clicked);
            ButtonStars[3].onClick.AddListener(OnStar4Clicked);
            ButtonStars[4].onClick.AddListener(OnStar5Clicked);

            // Disabled until a star is clicked, so a zero rating cannot normally be sent.
            ButtonOk.interactable = false;
        }

        public void Init(Action<int> callbackOk, Action callbackClose)
        {
            this.callbackButtonOk = callbackOk;
            this.callbackButtonClose = callbackClose;
        }

        private void OnStar1Clicked()
        {
            OnStarClicked(1);
        }

        private void OnStar2Clicked()
        {
            OnStarClicked(2);
        }

        private void OnStar3Clicked()
        {
            OnStarClicked(3);
        }

        private void OnStar4Clicked()
        {
            OnStarClicked(4);
        }

        private void OnStar5Clicked()
        {
            OnStarClicked(5);
        }

        private void OnStarClicked(int starNumber)
        {
            this.rating = starNumber;

            // For example, starNumber 3 activates indices 0, 1 and 2 and hides 3 and 4.
            for (int i = 0; i < MAX_STARS; i++) {
                Stars[i].SetActive(i < starNumber);
            }

            ButtonOk.interactable = true;
        }

        private void OnButtonOk()
        {
            // Guards against a zero rating in case OK is made clickable before any star is picked.
            if (rating == 0)
            {
                return;
            }

            if (this.callbackButtonOk != null)
                this.callbackButtonOk(rating);
        }

        private void OnButtonClose()
        {
            if (this.callbackButtonClose != null)
                this.callbackButtonClose();
        }

        private event Action<int> callbackButtonOk;

        private event Action callbackButtonClose;
    }
}
