namespace com.elroria.actionRTS.contexts.main.alliances.vos
{
    /// <summary>
    /// One alliance as the lists, the join confirmation and the alliance dialog show it.
    /// </summary>
    public class AllianceEntryVO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int CurrentMemberCount { get; set; }

        public int MaxMemberCount { get; set; }

        /// <summary>
        /// Empties the entry so a cleared list shows no stale alliance.
        /// </summary>
        public void Reset()
        {
            Id = 0;
            Name = string.Empty;
            Description = string.Empty;
            CurrentMemberCount = 0;
            MaxMemberCount = 0;
        }
    }
}
