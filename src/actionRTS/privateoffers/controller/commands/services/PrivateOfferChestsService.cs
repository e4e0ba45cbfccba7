/*
 * Tracks a private offer chest countdown against Unity's real-time clock. UpdatePrivateOfferChest
 * stores the given seconds together with a timestamp, and GetTimeRemaining subtracts the real time
 * elapsed since then. GetPrivateOfferChestInfo copies that value into one shared model instance.
 */
using com.elroria.actionRTS.privateoffers.model;
using UnityEngine;

namespace com.elroria.actionRTS.privateoffers.controller.commands.services
{
    public class PrivateOfferChestsService : IPrivateOfferChestsService
    {
        public bool AlreadyDisplayedDialog
        {
            get;
            set;
        }

        public bool HasDialog
        {
            get { return true; }
        }

        public IPrivateOfferChestModel GetPrivateOfferChestInfo()
        {
            PrivateOfferChestInfo.RemainingTime = GetTimeRemaining();
            return PrivateOfferChestInfo;
        }

        private readonly PrivateOfferChestModel PrivateOfferChestInfo = new PrivateOfferChestModel();

        public int GetTimeRemaining()
        {
            var currentTime = Time.realtimeSinceStartup;
            // For example, 120 seconds stored at 10.0s and read at 55.5s gives 74.5, which is cast
            // to 74. Before any update, both fields are 0, so the result is 0.
            var localReducedTime = (RemainingTime - (currentTime - TimeWhenWasUpdated));
            if (localReducedTime < 0)
            {
                localReducedTime = 0;
            }

            return (int)localReducedTime;
        }

        public void UpdatePrivateOfferChest(int remainingTime, int eventId)
        {
            TimeWhenWasUpdated = Time.realtimeSinceStartup;
            RemainingTime = remainingTime;
            // Updates with the same id refresh only the timer, so the shown flag persists. A new
            // id resets the flag so the dialog can show again.
            if (EventId != eventId)
            {
                EventId = eventId;
                AlreadyDisplayedDialog = false;
            }
        }

        public int EventId
        {
            get;
            set;
        }

        private float TimeWhenWasUpdated;
        private int RemainingTime;
    }
}
