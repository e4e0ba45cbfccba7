/*
 * Wraps one teaching game event, fixed at construction, in a Strange command whose Execute
 * forwards it to the injected TeachingGameEventSignal. The signal property must be injected before
 * Execute runs.
 */
using com.elroria.actionRTS.teachings.enums;
using com.elroria.actionRTS.teachings.signals;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.teachings.controller.commands
{
    public class DispatchTeachingGameEventCommand : Command
    {
        private readonly TeachingGameEvent teachingGameEvent;

        public DispatchTeachingGameEventCommand(TeachingGameEvent teachingGameEvent)
        {
            this.teachingGameEvent = teachingGameEvent;
        }

        [Inject]
        public TeachingGameEventSignal TeachingGameEventSignal { get; set; }

        public override void Execute()
        {
            TeachingGameEventSignal.Dispatch(teachingGameEvent);
        }
    }
}
