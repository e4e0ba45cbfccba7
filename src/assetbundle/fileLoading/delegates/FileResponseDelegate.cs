/*
 * Callback type that receives the FileResponseVO of a file request.
 */
using com.elroria.assetbundle.fileLoading.vo;

namespace com.elroria.assetbundle.fileLoading.delegates
{
	public delegate void FileResponseDelegate(FileResponseVO fileResponseVo);
}
