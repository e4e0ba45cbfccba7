/*
 * iOS descriptor; its name is the enum member's name, and both folder names are "ios".
 */
using com.elroria.assetbundle.fileLoading.enums;

namespace com.elroria.assetbundle.platform.platforms
{
	public class IosPlatform : APlatform
	{
		public IosPlatform()
		{
			type = TargetPlatform.iOS;

			name = type.ToString();
			filePathName = "ios";
			assetBundleFolderName = "ios";
		}
	}
}
