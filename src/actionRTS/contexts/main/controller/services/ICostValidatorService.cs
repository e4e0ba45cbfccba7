/*
 * Cost checks for building, skipping construction and restarting matchmaking; each returns a bool
 * and hands the cost list back through an out parameter.
 */
using com.elroria.actionRTS.contexts.main.vos;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.controller.services
{
    public interface ICostValidatorService
    {
        bool CheckCostsForBuilding(int buildingLevelId, bool isInstant, out List<CostInfoPropertiesVO> costs); 
        bool CheckCostsForSkippingConstruction(float timeLeft, out List<CostInfoPropertiesVO> costs);
        bool CheckCostsForRestartMatchmaking(out List<CostInfoPropertiesVO> costs);
    }
}
