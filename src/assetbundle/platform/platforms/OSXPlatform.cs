/*
 * Descriptor typed MacUniv; its name is the enum member's name, and both folder names are
 * "macUniv".
 */
using com.elroria.assetbundle.fileLoading.enums;

namespace com.elroria.assetbundle.platform.platforms
{
	public class OSXPlatform : APlatform
	{
		public OSXPlatform()
		{
			type = TargetPlatform.MacUniv;

			name = type.ToString();
			filePathName = "macUniv";
			assetBundleFolderName = "macUniv";
		}
	}
}
