/*
 * Declares access to processes as ProcessVO lists, either all of them or only the building or unit
 * ones.
 */
using com.elroria.actionRTS.contexts.main.vos;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.controller.services {

    public interface IProcessesService {
        List<ProcessVO> GetAllProcesses();
        List<ProcessVO> GetBuildingProcesses();
        List<ProcessVO> GetUnitProcesses();
    }
}
