/*
 * Declares read-only prime time state: a privacy flag, remaining time and bonus premium.
 */
namespace com.elroria.actionRTS.contexts.main.model.PrimeTime {
    public interface IPrimeTimeModel {
        bool IsPrivate { get; }
        int RemainingTime { get; }
        int BonusPremium { get; }
    }
}
