/*
 * Android store choice; GooglePlay is value 0 and so the default, and None is 2.
 */
namespace Core.Payment
{
	public enum AndroidPlatform
	{
		GooglePlay,
		Amazon,
		None
	}
}
