/*
 * Creates an Interval that ties a target property to the property driving its interval within one
 * inventory, sharing the injected per-second update signal.
 */
using com.elroria.gameEntity.model.items.components;
using com.elroria.gameEntity.signals;

namespace com.elroria.gameEntity.entities.factories
{
	public class IntervalFactory
	{
		public IntervalFactory() { }

		#region Injections

		[Inject]
		public GameEntityUpdateIntervalBuffsSignal UpdateEachSecondSignal { get; set; }

		#endregion
		
		public Interval Create(model.items.Inventory inventory, int targetPropertyId, int intervalPropertyId)
		{
			return new Interval(targetPropertyId, intervalPropertyId, inventory, UpdateEachSecondSignal);
		}
	}
}
