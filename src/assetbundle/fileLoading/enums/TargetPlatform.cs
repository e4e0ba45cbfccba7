/*
 * Build target platforms with explicit values, Standalone being 0 and so the default.
 */
namespace com.elroria.assetbundle.fileLoading.enums
{
	public enum TargetPlatform
	{
		Standalone = 0,
		Windows64 = 1,
		MacOs = 2,
		Android = 3,
		iOS = 4,
		MacUniv = 5
	}
}
