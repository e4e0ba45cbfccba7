/*
 * Declares the prime time contract: UpdatePrimeTime takes privacy, bonus premium and remaining
 * time, which are read back through GetPrimeTimeInfo.
 */
using com.elroria.actionRTS.contexts.main.model.PrimeTime;

namespace com.elroria.actionRTS.contexts.main.controller.services {
    public interface IPrimeTimeService {
        int GetTimeRemaining();
        bool IsPrivate();
        void UpdatePrimeTime(bool isPrivate, int bonusPremium, int remainingTime);
        IPrimeTimeModel GetPrimeTimeInfo();
        bool AlreadyDisplayedDialog { get; set; }
    }
}
