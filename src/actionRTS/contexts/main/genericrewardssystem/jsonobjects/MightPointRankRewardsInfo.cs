/*
 * JSON payload for rank rewards, holding the earned points and ranks matched to rewards by index.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.genericrewardssystem.jsonobjects
{
	public class MightPointRankRewardsInfo
	{
		public int EarnedPoints { get; set; }
		public IList<int> RequiredRanks { get; set; }
	}
}
