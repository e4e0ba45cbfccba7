/*
 * Dispatches the ITEMS_XML_START funnel tracking event and completes at once, without retaining
 * itself.
 */
using com.elroria.Tracking.signals;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
	public class TrackItemsXmlStartCommand : Command
	{
		[Inject]
		public TrackClientFunnelSignal TrackClientFunnelSignal{ get; set; }

		public override void Execute()
		{
			this.TrackClientFunnelSignal.Dispatch ("ITEMS_XML_START");
		}
	}
}
