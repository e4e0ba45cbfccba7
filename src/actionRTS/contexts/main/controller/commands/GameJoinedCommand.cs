/*
 * Sends funnel tracking events when the game is joined and then starts play-time tracking. A
 * tutorial-start event is sent only on the first load of the session, and only while tutorial
 * chapter 1 is not finished. The first-load flag sits on the static StaticSessionModel and is
 * cleared here after it is read.
 */
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.tutorial.controller.services;
using com.elroria.Tracking.signals;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
	public class GameJoinedCommand : Command
	{
        [Inject]
        public TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }
        [Inject]
        public InitPlayTimeTrackingSignal InitPlayTimeTrackingSignal { get; set; }

        [Inject]
        public ISessionModel SessionModel { get; set; }
        [Inject]
        public ITutorialService TutorialService { get; set; }

        public GameJoinedCommand()
        {

        }

        public override void Execute()
        {
            TrackClientFunnelSignal.Dispatch("GAME_JOINED");

            // Both conditions must hold: on a first load where chapter 1 is already finished, no
            // tutorial event is sent.
            if (StaticSessionModel.IsLoadedForTheFirstTime && !TutorialService.IsChapterFinished(1))
            {
                TrackClientFunnelSignal.Dispatch("TUTORIAL_START");
            }
            // Cleared whatever the outcome, so later joins never send TUTORIAL_START again while
            // the static flag stays false.
            StaticSessionModel.IsLoadedForTheFirstTime = false;

            // Started only after the funnel events have been dispatched.
            InitPlayTimeTrackingSignal.Dispatch();
        }
	}
}
