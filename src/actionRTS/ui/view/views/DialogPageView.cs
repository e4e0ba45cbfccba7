using UnityEngine;

namespace com.elroria.actionRTS.ui.view.views
{
    /// <summary>
    /// One page of a dialog; a DialogPageGroupView shows at most one of its pages.
    /// </summary>
    public class DialogPageView : MonoBehaviour
    {
        public bool IsOpen
        {
            get { return gameObject.activeSelf; }
        }

        public virtual void Show()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
