/*
 * Data holder for one player's ranking row; Score is a long, rank and level ints.
 */
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.rankings.vos
{
	public class RankingEntryVO
    {
        public int PlayerId { get; set; }
        public string Name { get; set; }
        public int Rank { get; set; }
        public int Level { get; set; }
        public long Score { get; set; }
    }
}
