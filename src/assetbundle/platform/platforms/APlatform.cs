/*
 * Abstract platform descriptor. Subclass constructors fill the protected fields, and the public
 * properties expose them read-only. ToString returns "Name: " followed by the name.
 */
using com.elroria.assetbundle.fileLoading.enums;

namespace com.elroria.assetbundle.platform.platforms
{
	public abstract class APlatform
	{
		protected string name;
		protected TargetPlatform type;
		protected string filePathName;
		protected string assetBundleFolderName;

		protected APlatform()
		{
		}

		public string Name { get { return name; } }
		public TargetPlatform Type { get { return type; } }

		public string FilePathName { get { return filePathName; } }
		public string AssetBundleFolderName { get { return assetBundleFolderName; } }

		public override string ToString()
		{
			return "Name: " + name;
		}
	}
}
