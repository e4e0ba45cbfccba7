/*
 * Three device performance tiers, LOW (0) through HIGH (2).
 */
namespace Elroria.Core.Tracking
{
	public enum DevicePerformanceCategory
	{
		LOW,
		MEDIUM,
		HIGH
	}
}
