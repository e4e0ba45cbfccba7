/*
 * Dispatches NanigansPINGInitSignal before TrackAppLaunch, so through the NanigansConfig binding
 * NanigansPINGInitCommand's SetUserId call comes first.
 */
using com.elroria.actionRTS.nanigans.signals;
using Core.Nanigans;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.nanigans.controller
{
    public class TrackNanigansRegistrationCommand : Command
    {
        [Inject]
        public NanigansPINGInitSignal NanigansPINGInitSignal { get; set; }

        [Inject]
        public INanigansService NanigansService { get; set; }

        public override void Execute()
        {
            NanigansPINGInitSignal.Dispatch();

            NanigansService.TrackAppLaunch(string.Empty);
        }
    }
}
