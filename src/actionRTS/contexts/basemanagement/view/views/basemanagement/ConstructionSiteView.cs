/*
 * Plays show and hide animations on the construction-site object, firing each Animator trigger
 * only when the visible state actually changes, so repeated Show or Hide calls are ignored.
 */
using com.elroria.actionRTS.commons;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.basemanagement.view.views.basemanagement
{
    [AddComponentMenu("ActionRTS/Base Management/Construction Site")]
    public class ConstructionSiteView : MonoBehaviourBase
    {
        [SerializeField]
        protected Animator Animator = null;

        readonly int ShowTriggerHash = Animator.StringToHash("Show");
        readonly int HideTriggerHash = Animator.StringToHash("Hide");

        /// <summary>
        /// Starts false, so a Hide before any Show fires no trigger.
        /// </summary>
        bool isShown = false;

        public void Show()
        {
            if(!isShown)
            {
                isShown = true;
                this.Animator.SetTrigger(ShowTriggerHash);
            }
            
        }
        public void Hide()
        {
            if (isShown)
            {
                isShown = false;
                this.Animator.SetTrigger(HideTriggerHash);
            }
        }
    }
}
