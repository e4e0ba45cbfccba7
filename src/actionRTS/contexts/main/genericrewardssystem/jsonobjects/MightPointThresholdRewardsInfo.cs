/*
 * JSON payload for threshold rewards, holding the single required point value.
 */
namespace com.elroria.actionRTS.contexts.main.genericrewardssystem.jsonobjects
{
	public class MightPointThresholdRewardsInfo
	{
		public int RequiredPoints { get; set; }
	}
}
