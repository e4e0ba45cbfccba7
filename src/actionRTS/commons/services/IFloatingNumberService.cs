using com.elroria.actionRTS.commons.ui.vos;

namespace com.elroria.actionRTS.commons.services
{
    /// <summary>Queue of floating numbers waiting to be shown, oldest first.</summary>
    public interface IFloatingNumberService
    {
        /// <summary>Takes the next number off the queue; null when none is waiting.</summary>
        FloatingNumberVO GetNextFloatingNumberToBeDisplayed();

        void ShowFloatingNumber(FloatingNumberVO floatingNumber);
    }
}
