/*
 * Holds file requests in a list kept sorted by priority and exposes the priority of the front
 * entry, so callers can compare a new request against the most urgent one waiting.
 */
using System.Collections.Generic;
using com.elroria.assetbundle.fileLoading.enums;
using com.elroria.assetbundle.fileLoading.vo;

namespace com.elroria.assetbundle.fileLoading {
    public class PriorityQueue {
      private readonly List<FileRequestVO> queue;
      public const FileDownloadPriority LowestPriority = FileDownloadPriority.Low;

      public PriorityQueue()
        {
            queue = new List<FileRequestVO>();
            HighestQueuedPriority = LowestPriority;
        }

        public FileDownloadPriority HighestQueuedPriority { get; private set; }

        public void Add(FileRequestVO fileRequestVo)
        {
            queue.Add(fileRequestVo);
            // FileRequestVO.CompareTo negates the enum comparison, so after sorting index 0 holds
            // the largest Priority value.
            queue.Sort();
            UpdateHighestPriority();
        }

        public void Remove(FileRequestVO fileRequestVo)
        {
            queue.Remove(fileRequestVo);
            UpdateHighestPriority();
        }

        void UpdateHighestPriority()
        {
            // An empty queue reports Low instead of reading queue[0].
            HighestQueuedPriority = queue.Count > 0 ? queue[0].Priority : LowestPriority;
        }
    }
}
