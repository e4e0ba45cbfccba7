/*
 * Shows a rank as an icon: Init looks up the sprite for rankId in the icons configuration, and
 * does nothing when no IconImage is assigned.
 */
#region

using com.elroria.actionRTS.configurations;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace com.elroria.actionRTS.contexts.main.alliances.view.views
{
    public class AllianceRankView : MonoBehaviour
    {
        [SerializeField]
        public Image IconImage;

        public void Init(int rankId, IconsConfiguration iconsConfiguration)
        {
            if (IconImage != null)
            {
                IconImage.sprite = iconsConfiguration.GetSpriteForRank(rankId);
            }
        }
    }
}
