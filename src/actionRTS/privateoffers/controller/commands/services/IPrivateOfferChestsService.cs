/*
 * Contract for a private offer chest service that returns the chest model and its remaining time,
 * updates both from an event, and tracks whether its dialog exists and was shown.
 */
using com.elroria.actionRTS.privateoffers.model;

namespace com.elroria.actionRTS.privateoffers.controller.commands.services
{
    public interface IPrivateOfferChestsService
    {
        IPrivateOfferChestModel GetPrivateOfferChestInfo();
        bool AlreadyDisplayedDialog { get; set; }
        bool HasDialog { get; }

        void UpdatePrivateOfferChest(int remainingTime,int eventId);

        int GetTimeRemaining();
    }
}
