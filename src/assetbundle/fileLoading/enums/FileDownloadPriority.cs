/*
 * Download priorities whose values 1 to 3 rise with priority, so they compare numerically.
 */
namespace com.elroria.assetbundle.fileLoading.enums
{
	public enum FileDownloadPriority
	{
		Low = 0x1,
		Medium = 0x2,
		High = 0x3
	}
}
