/*
 * Properties for the event stream dialog, with one entry per event row.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos
{
    public class EventStreamDialogPropertiesVO : IScreenPropertiesVO
    {
        /// <summary>
        /// Created once and exposed only through a getter, so callers fill it in place and cannot
        /// swap it for another list.
        /// </summary>
        private readonly List<EventInfoVO> _EventInfoViewList = new List<EventInfoVO>();

        public List<EventInfoVO> EventInfoViewList
        {
            get
            {
                return _EventInfoViewList;
            }
        }
    }
}
