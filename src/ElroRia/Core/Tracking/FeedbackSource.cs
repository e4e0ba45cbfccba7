/*
 * Numbering starts at 1, so LOH_INGAME is 1 and RATING_FEEDBACK is 3, and the default value 0 has
 * no name.
 */
namespace Elroria.Core.Tracking
{
	public enum FeedbackSource
	{
		LOH_INGAME = 1,
		INGAME_FEEDBACK,
		RATING_FEEDBACK
	}
}
