/*
 * Data holder for one player's ranking row; Score is a long, the other numbers are ints.
 */
using UnityEngine;
using UnityEngine.Assertions;

namespace com.elroria.actionRTS.contexts.main.rankings.vos
{
    public class PlayerRankingEntryVO
    {
		public int PlayerId { get; set; }
		public string Name { get; set; }
		public int Rank { get; set; }
		public int Level { get; set; }
		public long Score { get; set; }
    }
}
