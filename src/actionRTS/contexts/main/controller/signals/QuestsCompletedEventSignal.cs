/*
 * StrangeIoC signal that delivers a List of IQuestModel, so several quests can arrive in one
 * dispatch.
 */
using strange.extensions.signal.impl;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.model.quests;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
    public class QuestsCompletedEventSignal : Signal<List<IQuestModel>>
    {
    }
}
