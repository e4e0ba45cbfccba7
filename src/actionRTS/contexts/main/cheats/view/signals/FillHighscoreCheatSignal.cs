using Gen.Com.Elroria.Rts.Highscores;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.cheats.view.signals
{
    /// <summary>
    /// Highscore list the server should fill with dummy entries.
    /// </summary>
    public class FillHighscoreCheatSignal : Signal<DataHighscoresNetwork.DataHighscoresType>
    {
    }
}
