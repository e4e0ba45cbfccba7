/*
 * Plain construction state holding a state value, a building time and a future finishing time.
 * PlayerBaseBuildingModel reads these through its Construction property and falls back to None or
 * 0 when none is set.
 */
using com.elroria.actionRTS.contexts.main.enums;

namespace com.elroria.actionRTS.contexts.main.model.playerBase.impl
{
    public class PlayerBaseConstructionModel:IPlayerBaseConstructionModel
    {
        public PlayerBaseConstructionModel()
        {
        }

        public PlayerBaseConstructionState State { get; set; }

        public float BuildingTime { get; set; }

        public float FinishingTimeInFuture { get; set; }
    }
}
