/*
 * Commits the first battle action of a replay by dispatching CommitBattleActionSignal, but only
 * while the replay service reports that the replay has not yet started; otherwise it does nothing.
 */
namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    using controller.services;
    using strange.extensions.command.impl;
    using view.signals;

    public class TriggerFirstReplayActionCommand : Command
    {
        [Inject]
        public CommitBattleActionSignal CommitBattleActionSignal { get; set; }

        [Inject]
        public IReplayService ReplayService { get; set; }

        public override void Execute()
        {
            if (!ReplayService.ReplayStarted)
            {
                CommitBattleActionSignal.Dispatch();
            }
        }
    }
}
