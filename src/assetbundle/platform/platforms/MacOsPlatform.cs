/*
 * MacOs descriptor; its name is the enum member's name, and both folder names are "macosx".
 */
using com.elroria.assetbundle.fileLoading.enums;

namespace com.elroria.assetbundle.platform.platforms
{
	public class MacOsPlatform : APlatform
	{
		public MacOsPlatform()
		{
			type = TargetPlatform.MacOs;

			name = type.ToString();
			filePathName = "macosx";
			assetBundleFolderName = "macosx";
		}
	}
}
