/*
 * Answers a win-info request by reading the number of stars collected and the battle model's
 * difficulty from the battle service. Both values go out in a WinInfoVO through
 * GetWinInfoConfirmSignal within Execute itself.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    public class GetWinInfoCommand : Command
    {
        [Inject] public IBattleService BattleService { get; set; }

        [Inject] public GetWinInfoConfirmSignal WinInfoConfirmSignal { get; set; }

        public override void Execute()
        {
            WinInfoVO vo = new WinInfoVO
            {
                StarsCollected = BattleService.GetNumberOfStarsCollected(),
                Difficulty = BattleService.BattleModel.Difficulty
            };
            WinInfoConfirmSignal.Dispatch(vo);
        }
    }
}
