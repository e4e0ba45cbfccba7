/*
 * Holds one world assignment record locally; no method takes an id, so there is one record to
 * read, save or remove.
 */
using com.elroria.actionRTS.contexts.main.model.localData;

namespace com.elroria.actionRTS.dao
{
	public interface IWorldAssignmentDAO
	{
		WorldAssignmentLocalData GetWorldAssignment();
		void SaveWorldAssignment(WorldAssignmentLocalData data);
		void RemoveWorldAssignment ();
	}
}
