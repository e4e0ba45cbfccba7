/*
 * View data for one row of the event stream dialog.
 */
namespace com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos
{
    public class EventInfoVO
    {
        public int TypeId { get; set; }
        public int EventId { get; set; }
        /// <summary>
        /// Read by EventInfoView as seconds on the Time.realtimeSinceStartup clock.
        /// </summary>
        public int FinishTime { get; set; }
    }
}
