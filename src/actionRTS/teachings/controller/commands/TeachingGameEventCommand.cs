/*
 * Reacts to a teaching game event unless the scene was opened as a PvP replay. It asks the
 * teachings service which teaching, if any, the event triggers, and starts that teaching. Each
 * navigation step it returns is tagged as coming from a teaching and queued, and
 * NavigationCheckSignal is then dispatched once so navigation processes the new steps. All
 * collaborators, including the event itself, arrive through injection.
 */
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.navigation.controller.services;
using com.elroria.actionRTS.navigation.enums;
using com.elroria.actionRTS.navigation.signals;
using com.elroria.actionRTS.teachings.controller.services;
using com.elroria.actionRTS.teachings.enums;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.teachings.controller.commands
{
    public class TeachingGameEventCommand : Command
    {
        [Inject]
        public ITeachingsService TeachingsService { get; set; }

        [Inject]
        public INavigationHandlerService NavigationService { get; set; }

        [Inject]
        public NavigationCheckSignal NavigationCheckSignal { get; set; }

        [Inject]
        public TeachingGameEvent evt { get; set; }

        [Inject]
        public ISceneModel SceneModel { get; set; }

        public override void Execute()
        {
            // The battle type is read only when the scene parameters contain it; scenes without it
            // go on to trigger teachings.
            if (SceneModel.Params.ContainsKey("BATTLE_TYPE"))
            {
                // Parameters are stored as objects holding an int, so the value is unboxed to int
                // before the cast to BattleType.
                BattleType battleType = (BattleType) (int) SceneModel.Params["BATTLE_TYPE"];
                if (battleType == BattleType.PvpReplay)
                    return;
            }

            var teaching = TeachingsService.GameEventTriggered(evt);

            if (teaching != null)
            {
                var steps = TeachingsService.StartTeaching(teaching);
                if (steps != null && steps.Count > 0)
                {
                    for (int i = 0; i < steps.Count; i++)
                    {
                        // Tagging the source lets other code, such as
                        // PreConditionTutorialFinished, tell teaching steps apart from other
                        // queued navigation.
                        steps[i].Source = NavigationActionSource.Teaching;
                        NavigationService.AddStep(steps[i], false, 0);
                    }

                    // Dispatched once after all steps are added, and only when at least one step
                    // was queued.
                    NavigationCheckSignal.Dispatch();
                }
            }
        }
    }
}
