/*
 * Carries the construction progress panel's data as one list of context menu item models, which a
 * caller fills before the panel reads it.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.commons.model;

namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos
{
    public class ConstructionProgressPanelPropertiesVO: IScreenPropertiesVO
    {
        /** @see ConstructionProgressPanelPropertiesVO.__constructor **/
        public ConstructionProgressPanelPropertiesVO()
        {
            // Starts as an empty list rather than null, so readers can loop over it without a null
            // check.
            ConstructionItems = new List<IContextMenuItemModel>();
        }

        /** 
         * A list of all buildings which are currently under constructions.
         */
        public List<IContextMenuItemModel> ConstructionItems { get; set; }
    }
}
