/*
 * Local store of saga map level records: list the saved levels, save one, or remove all.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.model.localData;

namespace com.elroria.actionRTS.dao
{
	public interface ISagaMapDAO
	{
		List<SagaMapLocalData> GetSavedSagaMapLevels();
		void SaveSagaMapLevel(SagaMapLocalData sagaMapInfo);
		void RemoveAllSagaMapInfo();
	}
}
