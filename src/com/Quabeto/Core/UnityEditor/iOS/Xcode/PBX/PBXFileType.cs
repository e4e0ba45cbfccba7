/*
 * Build role of a file in an Xcode project; NotBuildable is value 0 and so the default.
 */
namespace Com.Quabeto.Core.UnityEditor.iOS.Xcode.PBX
{
	internal enum PBXFileType
	{
		NotBuildable,
		Framework,
		Source,
		Resource,
		CopyFile
	}
}
