/*
 * Holds one special reward for display: its id, a description text id, and a replacement table
 * that starts empty so callers can add entries right away.
 */
using System.Collections;

namespace Assets.Source.com.elroria.actionRTS.commons.ui.vos
{
    public class PrimeDaySpecialRewardVO
    {
        public PrimeDaySpecialRewardVO()
        {
            RewardDescriptionReplacements = new Hashtable();
        }

        public int RewardId { get; set; }

        public string RewardDescriptionId { get; set; }

        public Hashtable RewardDescriptionReplacements { get; set; }
    }
}
