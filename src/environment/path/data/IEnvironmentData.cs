/*
 * Contract for the values a path pattern is filled from: protocol, domain, platform, game
 * identifiers and version, network and language codes, and asset and config roots.
 */
namespace com.elroria.environment.path.data
{
    public interface IEnvironmentData
    {
        /// <summary>
        /// Protocol, Domain, GameId, GameVersion and FormattedGameVersion are read-only; the other
        /// twelve can be set.
        /// </summary>
        string Protocol { get; }
        string Platform { get; set; }
        string CdnSubDomain { get; set; }
        string Domain { get; }
        string GameId { get; }
        string GameTitle { get; set; }
        string GameFileName { get; set; }
        string GameVersion { get; }
        string FormattedGameVersion { get; }
        string NetworkId { get; set; }
        string LanguageCode { get; set; }
        string PelsaliaLanguageCode { get; set; }
        string GameAssetFolder { get; set; }
        string CurrentUrl { get; set; }
        string GamesConfigRoot { get; set; }
        string GamesAssetRoot { get; set; }
        string ProjectRoot { get; set; }
    }
}
