/*
 * Payload of GetMapModelConfirmSignal that bundles the map model with battle type, difficulty and
 * collected star count. The constructor initialises none of these values.
 */
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals.vo
{
	public class GetMapModelConfirmVO
	{
		public GetMapModelConfirmVO() 
		{}

		public IMapModel Map { get; set; }
		public BattleType BattleType { get; set; }
		public BattleDifficulty BattleDifficulty { get; set; }
		public int NumberOfStarsCollected { get; set; } 
	}
}
