namespace com.elroria.actionRTS.contexts.main.alliances.hooks
{
    /// <summary>
    /// The balancing ids of the three alliance ranks as the server sends them (highest first).
    /// </summary>
    public enum ServerAllianceRank
    {
        Leader = 136000001,
        Officer = 136000002,
        Member = 136000003
    }
}
