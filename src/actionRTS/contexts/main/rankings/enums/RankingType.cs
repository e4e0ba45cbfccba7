/*
 * Kinds of ranking; None is 0 and therefore the default value.
 */
namespace com.elroria.actionRTS.contexts.main.rankings.enums
{
	public enum RankingType
	{
		None,
		PvpPoints,
		DailyMightPoints,
		WeeklyMightPoints,
		AlliancePointEvent
	}
}
