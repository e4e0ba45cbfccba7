/*
 * Declares support tools set up from a list of level ids, then read as models by id or all at
 * once, plus initial points.
 */
using com.elroria.actionRTS.contexts.main.model.supportTools;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.controller.services {
    public interface ISupportToolService {
        void Init(List<int> levelIds);
        int GetInitialSupportToolPoints();
        ISupportToolModel GetSupportToolModel(int supportToolId);
        List<ISupportToolModel> GetAllSupportTools();
    }
}
