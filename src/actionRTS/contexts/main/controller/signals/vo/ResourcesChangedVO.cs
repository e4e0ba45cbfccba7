/*
 * Snapshot of player resource amounts that is set once through the constructor and is read-only
 * from outside the class.
 */
namespace com.elroria.actionRTS.contexts.main.controller.signals.vo
{	
	public class ResourcesChangedVO
	{
		/// <summary>
		/// The argument order differs from the property order: current steel, current fuel, max
		/// steel, max fuel, and current Hc last.
		/// </summary>
		public ResourcesChangedVO(long playerCurrentSteelAmount, long playerCurrentFuelAmount, long playerMaxSteelAmount, long playerMaxFuelAmount, long playerCurrentHcAmount)
		{
			PlayerCurrentSteelAmount = playerCurrentSteelAmount;
			PlayerCurrentFuelAmount = playerCurrentFuelAmount;
			PlayerCurrentHcAmount = playerCurrentHcAmount;
			PlayerMaxSteelAmount = playerMaxSteelAmount;
			PlayerMaxFuelAmount = playerMaxFuelAmount;
		}

		public long PlayerCurrentSteelAmount{ get; private set; }
		public long PlayerCurrentFuelAmount{ get; private set; }
		public long PlayerCurrentHcAmount{ get; private set; }
		public long PlayerMaxSteelAmount{ get; private set; }
		public long PlayerMaxFuelAmount{ get; private set; }
	}
}
