/*
 * Platforms for tracking; UNKNOWN is 0 and FACEBOOK_ARCADE is the last, at 8.
 */
namespace Elroria.Core.Tracking
{
	public enum PlatformType
	{
		UNKNOWN,
		WEB,
		IOS,
		ANDROID,
		FACEBOOK,
		STEAM,
		EDITOR,
		STANDALONE,
		FACEBOOK_ARCADE
	}
}
