/*
 * Tracks which tutorial chapter ids were seen, with the same shape as the teachings store.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.dao
{
	public interface ITutorialDAO
	{
		List<int> GetSeenChapters();
		bool ChapterWasSeen(int id);
		void SaveChapterWasSeen(int id, bool seen);
		void RemoveAll();
	}
}
