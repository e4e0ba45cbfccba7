/*
 * Keeps the last external log sent, and its time, in the shared ExtLogModel, and flags a repeat of
 * that log within 10 seconds of real time.
 */
using com.elroria.externalLogging.model;
using com.elroria.externalLogging.vos;
using strange.extensions.injector;
using UnityEngine;

namespace com.elroria.externalLogging.controller.services.impl
{
    public class ExtLogService : IExtLogService
    {
        private const float DuplicateMessageCooldown = 10;

        [Inject]
        public ExtLogModel ExtLogModel { get; set; }

        public void StoreLog(ExtLogVO logVO)
        {
            ExtLogModel.lastSentVo = logVO;
            ExtLogModel.lastSentTimeStamp = Time.realtimeSinceStartup;
        }

        public bool IsDuplicateLog(ExtLogVO logVO)
        {
            // Needs both an Equals match and an age under the cooldown. For example, if the last
            // send was at 100 s, the same VO at 109.5 s is a duplicate, but at 110 s it is not.
            return logVO.Equals(ExtLogModel.lastSentVo) && (Time.realtimeSinceStartup - ExtLogModel.lastSentTimeStamp) < DuplicateMessageCooldown;
        }
    }
}
