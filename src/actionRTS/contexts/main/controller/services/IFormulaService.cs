/*
 * Cost and time formulas: hard currency prices for skipping waits, instant builds, instant repairs
 * and replacing steel, fuel or support points, plus unit repair cost, health and time, and support
 * tool cost by use count.
 */
namespace com.elroria.actionRTS.contexts.main.controller.services
{
    public interface IFormulaService
    {
        long CalculateSkipWaitingTimeCost(float remainingTime);
        long CalculateHardCurrencyToReplaceSteel(long amount);
        long CalculateHardCurrencyToReplaceFuel(long amount);
        long CalculateInstantBuildCost(int buildingLevelId);
        long CalculateUnitRepairCost(int unitLevelId, long currentHealthPoints, long maxHealthPoints);
        long CalculateInstantRepairCost(int unitLevelId);
        long CalculateRepairingUnitHealth(int unitLevelId, long maxHealthPoints, float secondsToFinish);
        /// <summary>
        /// Unlike its neighbours, this takes maximum health as a float and returns a float time.
        /// </summary>
        float CalculateRepairingUnitTime(int unitLevelId, long currentHealthPoints, float maxHealthPoints);
        long CalculateSupportToolCost(long cost, int useCount);
        long CalculateHardCurrencyToReplaceSupportPoints(long amount);
    }
}
