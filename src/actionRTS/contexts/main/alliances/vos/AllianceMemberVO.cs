namespace com.elroria.actionRTS.contexts.main.alliances.vos
{
    /// <summary>
    /// One member row of the alliance member list; Rank is the balancing rank id.
    /// </summary>
    public class AllianceMemberVO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int Level { get; set; }

        public int Rank { get; set; }

        public int PvpPoints { get; set; }

        /// <summary>
        /// True for the row of the local player.
        /// </summary>
        public bool IsPlayerMember { get; set; }
    }
}
