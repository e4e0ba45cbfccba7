/*
 * Mutable state of one point event as held by the service, keyed there by TypeId. The icon
 * mediator subtracts Time.realtimeSinceStartup from FinishTime, so FinishTime is read as seconds
 * on that clock.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos;

namespace com.elroria.actionRTS.contexts.main.pointevents.models.impl
{
    public class PointEventModel : api.IPointEventModel
    {
        public long FinishTime { get; set; }
        public int Id { get; set; }
        public int PlayerBracketId { get; set; }
        /// <summary>
        /// Overwritten directly by PointEventService.UpdatePoints when a server update arrives.
        /// </summary>
        public long PlayerPoints { get; set; }
        public List<PointEventRewardVO> Rewards { get; set; }
        public int TypeId { get; set; }

        public float TimeRegistered {get;set;}
    }
}
