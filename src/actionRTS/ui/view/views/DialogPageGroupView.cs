using System;
using UnityEngine;

namespace com.elroria.actionRTS.ui.view.views
{
    /// <summary>
    /// Shows one page of a dialog at a time. SetPage(null) closes the open page and returns to the
    /// dialog's own content. ActivePageChanged passes the new page first, then the old one.
    /// </summary>
    public class DialogPageGroupView : MonoBehaviour
    {
        [SerializeField]
        protected DialogPageView[] Pages = new DialogPageView[0];

        public event Action<DialogPageView, DialogPageView> ActivePageChanged;

        public DialogPageView ActivePage { get; private set; }

        public bool IsPageOpen
        {
            get { return ActivePage != null; }
        }

        protected virtual void Awake()
        {
            foreach (DialogPageView page in Pages)
            {
                if (page != null)
                {
                    page.Hide();
                }
            }
        }

        public void SetPage(DialogPageView page)
        {
            DialogPageView oldPage = ActivePage;
            if (oldPage == page)
            {
                return;
            }

            if (oldPage != null)
            {
                oldPage.Hide();
            }
            ActivePage = page;
            if (page != null)
            {
                page.Show();
            }

            Action<DialogPageView, DialogPageView> handler = ActivePageChanged;
            if (handler != null)
            {
                handler(page, oldPage);
            }
        }
    }
}
