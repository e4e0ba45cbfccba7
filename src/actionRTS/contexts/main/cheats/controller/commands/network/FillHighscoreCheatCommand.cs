/*
 * Sends "fillhighscore" followed by the highscore type, and targets the own player through the
 * base default token. The type name is appended without lower-casing.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.cheats.controller.commands.network.@base;
using Gen.Com.Elroria.Rts.Highscores;

namespace com.elroria.actionRTS.contexts.main.cheats.controller.commands.network
{
    /// <summary>
    /// Fills a highscore list with dummy players: "fillhighscore", highscore type.
    /// </summary>
    public class FillHighscoreCheatCommand : CheatCommand
    {
        [Inject]
        public DataHighscoresNetwork.DataHighscoresType HighscoreType { get; set; }

        protected override string CheatName
        {
            get { return "fillhighscore"; }
        }

        protected override void AddParams(List<string> cheatParams)
        {
            base.AddParams(cheatParams);
            // The enum's ToString gives the member name with its casing unchanged.
            cheatParams.Add(HighscoreType.ToString());
        }
    }
}
