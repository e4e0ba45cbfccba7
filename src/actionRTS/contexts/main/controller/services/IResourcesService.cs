/*
 * Declares read access to the player's experience, fuel, steel and hard currency, and deductions
 * that report success as a bool.
 */
namespace com.elroria.actionRTS.contexts.main.controller.services {
    public interface IResourcesService {
        long GetPlayerMinExperiencePoints();
        long GetPlayerMaxExperiencePoints();
        long GetPlayerExperiencePoints();
        long GetPlayerMaxFuelAmount();
        long GetPlayerFuelAmount();
        long GetPlayerMaxSteelAmount();
        long GetPlayerSteelAmount();
        long GetPlayerHardCurrencyAmount();

        /// <summary>
        /// Deltas are long, matching the getters' amounts.
        /// </summary>
        bool DeductPlayerFuelUsed(long fuelDelta);
        bool DeductPlayerSteelUsed(long steelDelta);
        bool DeductPlayerHardCurrencyUsed(long hardCurrencyDelta);
    }
}
