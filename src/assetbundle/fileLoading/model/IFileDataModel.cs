/*
 * Contract for file loading state: parsed external and local version data, caching of downloaded
 * bytes, URL and local path lookup, a priority queue of file requests, and download statistics.
 */
using System.Collections.Generic;
using com.elroria.assetbundle.fileLoading.enums;
using com.elroria.assetbundle.fileLoading.vo;
using com.elroria.assetbundle.fileLoading.vo.assetVersionJson;

namespace com.elroria.assetbundle.fileLoading.model
{
	public interface IFileDataModel
	{
		/// <summary>
		/// Uses FileDownloadPriority, where Low is 1 and High is 3, so the highest queued priority
		/// is the largest value among queued requests.
		/// </summary>
		FileDownloadPriority HighestQueuedPriority { get; }
		bool IsInitialized { get; set; }
		bool IgnoreRequests { get; set; }
		bool UseOnlyLocalFiles { get; set; }
		string LocalVersionFileName { get; }

		List<DownloadStatsVO> DownloadStats { get; }
		void ParseExternalVersionFiles(string configVersionJson, string assetVersionJson);
		void ParseLocalVersionFile(string text);
		void CacheFile(string fileName, byte[] data);
		void UpdateLocalVersions(string fileName);
		string GetURL(string fileName);
		string GetLocalFilePath(string relativeFilePath);
		string GetExternalVersion(string fileName);
		string GetLocalVersion(string fileName);
		void AddFileToPriorityQueue(FileRequestVO fileRequestVo);
		void RemoveFileFromPriorityQueue(FileRequestVO fileRequestVo);
		AssetVersionJsonVO ExternalVersions { get; }
		void AddDownloadStats(DownloadStatsVO stats);
	}
}
