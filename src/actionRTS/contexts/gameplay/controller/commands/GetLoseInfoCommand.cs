/*
 * Answers a lose-info request by immediately dispatching a newly constructed LoseInfoVO through
 * GetLoseInfoConfirmSignal, with no fields set here.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    public class GetLoseInfoCommand : Command
    {
        [Inject] public IBattleService BattleService { get; set; }

        [Inject] public GetLoseInfoConfirmSignal LoseInfoConfirmSignal { get; set; }

        public override void Execute()
        {
            LoseInfoConfirmSignal.Dispatch(new LoseInfoVO());
        }
    }
}
