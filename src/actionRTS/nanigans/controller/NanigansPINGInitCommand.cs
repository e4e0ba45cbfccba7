/*
 * Passes the identifier built by PINGBuilder.CreateGNIP from the player DAO, server configuration
 * and environment to INanigansService.SetUserId.
 */
using com.elroria.actionRTS.contexts.main.utils;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.nanigans.signals;
using com.elroria.environment.environments;
using com.elroria.network.model;
using Core.Nanigans;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.nanigans.controller
{
    public class NanigansPINGInitCommand : Command
    {
        [Inject]
        public IEnvironment Environment { get; set; }

        [Inject]
        public IPlayerDAO PlayerDAO { get; set; }

        [Inject]
        public IServerConfigurationModel ServerConfigurationModel { get; set; }

        [Inject]
        public INanigansService NanigansService { get; set; }


        public override void Execute()
        {
            // All three injected sources go straight into PINGBuilder, and the identifier they
            // make is handed on unchanged.
            NanigansService.SetUserId(PINGBuilder.CreateGNIP(PlayerDAO, ServerConfigurationModel, Environment));
        }
    }
}
