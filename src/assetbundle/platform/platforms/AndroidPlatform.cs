/*
 * Android descriptor; its name is the enum member's name, and both folder names are "android".
 */
using com.elroria.assetbundle.fileLoading.enums;

namespace com.elroria.assetbundle.platform.platforms
{
	public class AndroidPlatform : APlatform
	{
		public AndroidPlatform()
		{
			type = TargetPlatform.Android;

			name = type.ToString();
			filePathName = "android";
			assetBundleFolderName = "android";
		}
	}
}
