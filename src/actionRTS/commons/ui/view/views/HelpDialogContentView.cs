/*
 * Mediated view that only exposes a TextLocalizer for other code to set.
 */
using com.elroria.actionRTS.localization.view.views;
using strange.extensions.mediation.impl;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class HelpDialogContentView : View
    {
        public TextLocalizer TextLocalizer;
    }
}
