/*
 * Holds a warning's description text id and an optional confirm callback, both set through one of
 * two constructors.
 */
using System;

namespace com.elroria.actionRTS.commons.ui.vos
{
    public class ShowWarningVO
    {
        private string descriptionTextId;
        /// <summary>
        /// This is a public field, so it can be reassigned directly; ConfirmCallback returns
        /// whatever it currently holds.
        /// </summary>
        public Action confirmCallback;

        public ShowWarningVO(string descriptionTextId, Action confirmCallback)
        {
            this.descriptionTextId = descriptionTextId;
            this.confirmCallback = confirmCallback;
        }

        /// <summary>
        /// Leaves the callback null, so readers of ConfirmCallback must handle the case with no
        /// callback.
        /// </summary>
        public ShowWarningVO(string descriptionTextId)
        {
            this.descriptionTextId = descriptionTextId;
            confirmCallback = null;
        }

        public string DescriptionTextId
        {
            get { return descriptionTextId; }
        }

        public Action ConfirmCallback
        {
            get { return confirmCallback; }
        }
    }
}
