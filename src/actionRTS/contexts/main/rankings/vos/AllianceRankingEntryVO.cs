/*
 * Data holder for one alliance's ranking row: id, name, rank and score.
 */
using UnityEngine;
using UnityEngine.Assertions;

namespace com.elroria.actionRTS.contexts.main.rankings.vos
{
    public class AllianceRankingEntryVO
    {
		public int AllianceId { get; set; }
		public string Name { get; set; }
		public int Rank { get; set; }
		public int Score { get; set; }
    }
}
