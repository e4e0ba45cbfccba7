/*
 * Holds which package ids were marked seen in a dictionary that lasts only as long as this
 * instance, with no storage behind it.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.dao.impl
{
    public class NotPersistentPlayerStorageDAO : IPlayerStorageDAO
    {
        private Dictionary<int, bool> packages = new Dictionary<int, bool>();
    
        public void SetPackageWasSeen(int id, bool seen)
        {
            packages[id] = seen;
        }

        public bool GetPackageWasSeen(int id)
        {
            // Ids that were never set read as not seen.
            if (packages.ContainsKey(id))
                return packages[id];

            return false;
        }
    }
}
