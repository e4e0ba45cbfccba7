/*
 * Screen properties for a prime time dialog: the prime time model and a filtered player name.
 */
using com.elroria.actionRTS.contexts.main.model.PrimeTime;
using com.elroria.actionRTS.ui.vos;
using JetBrains.Annotations;

namespace com.elroria.actionRTS.commons.ui.vos
{
    public class PrimeTimeDialogPropertiesVO : IScreenPropertiesVO
    {
        private string playerName;

        public IPrimeTimeModel PrimeTimeModel { get; set; }

        [NotNull]
        // NOTE see ShopDialogMediator for details.
        public string PlayerName
        {
            get { return playerName; }
            // Values that start with "actplayer_" are dropped and the previous name is kept. For
            // example, "actplayer_42" leaves the name unchanged, or null if it was never set. The
            // value must not be null, because StartsWith is called on it.
            set
            {
                // See ShopDialogMediator
                if (!value.StartsWith("actplayer_"))
                {
                    playerName = value;
                }
            }
        }
    }
}
