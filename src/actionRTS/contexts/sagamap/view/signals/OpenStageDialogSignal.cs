/*
 * Signal carrying a saga map level's info and the localized title to show on its stage dialog.
 */
using strange.extensions.signal.impl;
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.commons.ui.view.views.vos;

namespace com.elroria.actionRTS.contexts.sagamap.view.signals
{
    public class OpenStageDialogSignal : Signal<SagaMapLevelInfoVO, TextLocalizeVO>
    {

    }
}
