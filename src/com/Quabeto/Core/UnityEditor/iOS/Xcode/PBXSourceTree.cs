/*
 * Base that an Xcode file path is relative to, from Absolute (0) to Sdk (5).
 */
namespace Com.Quabeto.Core.UnityEditor.iOS.Xcode
{
	public enum PBXSourceTree
	{
		Absolute,
		Source,
		Group,
		Build,
		Developer,
		Sdk
	}
}
