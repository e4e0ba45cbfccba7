/*
 * Keeps track of a single open popover, taking its view from a pool when shown and returning it
 * when closed. Showing always closes the current popover first, so at most one is open. The
 * trigger of the open popover is exposed so that input can be filtered against it.
 */
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.contexts.main.popovers.controller.vos;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.popovers.view.views
{
    public class PopoverPanelView : PanelScreenView
    {
        #region Private classes
        private class Popover
        {
            public GameObject Trigger { get; set; }
            public PopoverView View { get; set; }
        }
        #endregion


        #region Inspector fields

        [SerializeField]
        [Tooltip("Area where the popover box should stay in")]
        protected RectTransform BoxArea;

        [SerializeField]
        protected GameObjectPool PopoverPool;

        #endregion


        #region Non-Inspector Fields

        /// <summary>
        /// Null when no popover is open; set by ShowPopover and cleared by CloseActivePopover.
        /// </summary>
        private Popover activePopover;

        #endregion


        #region Properties

        public GameObject TriggerActivePopover
        {
            get { return activePopover != null ? activePopover.Trigger : null; }
        }
        #endregion


        #region Public Methods

        public void CloseActivePopover()
        {
            if (activePopover == null)
            {
                return;
            }

            ClosePopover(activePopover);
            activePopover = null;
        }

        public void ShowPopover(PopoverVO vo)
        {
            CloseActivePopover();

            // BoxArea must be set before Init, because Init positions the box and measures it
            // against this area.
            var view = PopoverPool.Get<PopoverView>();
            view.BoxArea = BoxArea;
            view.Init(vo);

            var popover = new Popover
            {
                View = view,
                Trigger = vo.Trigger,
            };

            activePopover = popover;
        }
        #endregion


        #region Protected Methods

        protected override void Awake()
        {
            base.Awake();
            // The template is hidden so that the pool's template object is not visible itself.
            PopoverPool.Template.SetActive(false);
        }
        #endregion


        #region Private Methods
        private void ClosePopover(Popover popover)
        {
            PopoverPool.Return(popover.View.gameObject);
        }
        #endregion
    }
}
