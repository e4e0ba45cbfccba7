/*
 * Fixed URL pieces; Protocol includes its trailing slashes, so Protocol + Domain forms a URL
 * prefix.
 */
namespace com.elroria.environment.path.constants
{
    public static class PathConstants
    {
        public const string Protocol = "https://";
        public const string Domain = "strategy-client.example";
        public const string GameTitle = "alphaAssaut";
    }
}
