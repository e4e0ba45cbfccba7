/*
 * Tracks which teaching ids were seen, with per-id lookup and update and removal of all.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.dao
{
	public interface ITeachingsDAO
	{
		List<int> GetSeenIds();
		bool TeachingWasSeen(int id);
		void SaveTeachingWasSeen(int id, bool seen);
		void RemoveAll();
	}
}
