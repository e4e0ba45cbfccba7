/*
 * Carries one Action, CallbackNavigationSystem, as the OpenFeedbackDialogSignal payload; it stays
 * null unless it is assigned.
 */
using System;

namespace com.elroria.actionRTS.commons.ui.signals.vo
{
    public class OpenFeedbackDialogVO
    {
        public Action CallbackNavigationSystem;
    }
}
