using System;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.vos
{
    /// <summary>
    ///     Value object for the Save Game Restred Dialog, used to pass data to the view via Mediator.
    /// </summary>
    public class SaveGameRestoredDialogPropertiesVO : IScreenPropertiesVO
    {
        /// <summary>
        /// The tap handler is stored as given and may be null.
        /// </summary>
        public SaveGameRestoredDialogPropertiesVO(Action onRestoreOkTapped)
        {
            OnRestoreOkTapped = onRestoreOkTapped;
        }


        /// <summary>
        ///     Click handler is called when the Button is tapped.
        /// </summary>
        public Action OnRestoreOkTapped { get; set; }
    }
}
