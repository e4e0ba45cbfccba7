/*
 * One point event: its id, type, finish time, registration time, the player's bracket and its
 * rewards; PlayerPoints is the only settable member.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos;

namespace com.elroria.actionRTS.contexts.main.pointevents.models.api
{
	public interface IPointEventModel
	{
		long FinishTime { get; }
		int Id { get; }
		int PlayerBracketId { get; }
		long PlayerPoints { get; set; }
		List<PointEventRewardVO> Rewards { get; }
		int TypeId { get; }
		float TimeRegistered { get; }
	}
}
