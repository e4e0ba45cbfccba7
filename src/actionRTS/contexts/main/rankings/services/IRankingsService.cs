/*
 * Holds the available ranking brackets and the PvP points decay, finds a bracket by id or by
 * level, and has an Init method.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.rankings.vos;

namespace com.elroria.actionRTS.contexts.main.rankings.services
{
	public interface IRankingsService
	{
		IList<RankingBracketVO> AvailableBrackets { get; }
		float PvpPointsDecay { get; }
		RankingBracketVO GetBracket(int bracketId);
		RankingBracketVO GetBracketForLevel(int level);
		void Init();
	}
}
