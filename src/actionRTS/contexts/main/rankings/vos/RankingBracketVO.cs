/*
 * Data holder describing a ranking bracket: id, name, player level range, cap on highscore count,
 * and bracket kind.
 */
namespace com.elroria.actionRTS.contexts.main.rankings.vos
{
    public class RankingBracketVO
    {
        public int Id { get; set; }
        public int MaxHighscoreCount { get; set; }
        public int MaxPlayerLevel { get; set; }
        public int MinPlayerLevel { get; set; }
        public string Name { get; set; }
        public BracketType Type { get; set; }

        #region Nested type: BracketType

        public enum BracketType
        {
            /// <summary>
            /// Being zero, Invalid is what an unset Type reads as.
            /// </summary>
            Invalid = 0,
            All = 1,
            Step = 2,
        }
        #endregion
    }
}
