/*
 * Keeps support tools in a dictionary keyed by tool Id. AddOrUpdateSupportTool replaces any tool
 * stored under the same Id, Remove reports whether an entry existed, and GetSupportTool returns
 * null for an unknown Id.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.model.supportTools
{
    public class SupportToolListModel
    {
        private readonly Dictionary<int, SupportToolModel> supportToolsByIds;

        public SupportToolListModel()
        {
            supportToolsByIds = new Dictionary<int, SupportToolModel>();
        }

        public void AddOrUpdateSupportTool(SupportToolModel supportToolModel)
        {
            supportToolsByIds[supportToolModel.Id] = supportToolModel;
        }

        public bool Remove(int supportToolId)
        {
            return supportToolsByIds.Remove(supportToolId);
        }

        public List<SupportToolModel> GetAllSupportTools()
        {
            // Returns a new list from the values, so changes to it leave the model untouched; the
            // order of the tools is not guaranteed.
            var result = new List<SupportToolModel>(supportToolsByIds.Values);

            return result;
        }

        public SupportToolModel GetSupportTool(int supportToolId)
        {
            SupportToolModel supportTool;
            if (supportToolsByIds.TryGetValue(supportToolId, out supportTool))
            {
                return supportTool;
            }

            return null;
        }
    }
}
