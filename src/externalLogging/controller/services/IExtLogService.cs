/*
 * Contract to store an external log entry and to tell whether an entry duplicates one already
 * seen.
 */
using com.elroria.externalLogging.vos;

namespace com.elroria.externalLogging.controller.services
{
    public interface IExtLogService
    {
        void StoreLog(ExtLogVO logVO);
        bool IsDuplicateLog(ExtLogVO logVO);
    }
}
