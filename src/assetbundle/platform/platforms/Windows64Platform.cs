/*
 * Windows64 descriptor; its name is the enum member's name, and both folder names are "windows64".
 */
using com.elroria.assetbundle.fileLoading.enums;

namespace com.elroria.assetbundle.platform.platforms
{
	public class Windows64Platform : APlatform
	{
		public Windows64Platform()
		{
			type = TargetPlatform.Windows64;

			name = type.ToString();
			filePathName = "windows64";
			assetBundleFolderName = "windows64";
		}
	}
}
