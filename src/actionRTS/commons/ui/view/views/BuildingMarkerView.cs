/*
 * Fills a marker from a building model, the player's level and a show-level flag. Each call
 * overwrites the previous state, and every UI part is optional.
 */
using com.elroria.actionRTS.commons.model;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// Marker over one building: its level and whether the player may upgrade it now.
    /// </summary>
    public class BuildingMarkerView : WorldObjectTrackerView
    {
        public Text LevelText;
        public GameObject LevelContainer;
        public GameObject UpgradeAvailable;

        public IContextMenuItemModel Building { get; private set; }

        public void Init(IContextMenuItemModel building, int playerLevel, bool showLevel)
        {
            Building = building;
            if (LevelText != null)
            {
                LevelText.text = building.Level.ToString();
            }
            if (LevelContainer != null)
            {
                LevelContainer.SetActive(showLevel);
            }
            if (UpgradeAvailable != null)
            {
                // The hint shows only below max level and once the player reaches the required
                // level; with a required level of 5, a player at 5 sees it and a player at 4 does
                // not.
                UpgradeAvailable.SetActive(!building.IsMaxLevel && building.RequiredPlayerLevelToUpgrade <= playerLevel);
            }
        }
    }
}
