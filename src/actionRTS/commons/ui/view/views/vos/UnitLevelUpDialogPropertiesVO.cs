using System.Collections.Generic;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.view.views.vos
{
    /// <summary>
    /// Screen properties for the unit level-up dialog; the mediator uses LastSeenLevelUp and
    /// LevelToShow to work out how many dialogs to show.
    /// </summary>
    public class UnitLevelUpDialogPropertiesVO : IScreenPropertiesVO
    {
        public UnitEntity UnitToLevelUp { get; set; }

        /// <summary>
        /// this value is the last level that the player was shown a level up dialog for.
        /// </summary>
        public int LastSeenLevelUp { get; set; }

        /// <summary>
        /// this value is the level to configure the dialog with, how many level up dialogs will be shown is computed in the mediator. 
        /// </summary>
        public int LevelToShow { get; set; }

        public List<StatInfoPropertiesVO> Stats { get; set; }
    }
}
