/*
 * Reports a failed version check to the external log. The server's version-check response is
 * injected as the LogVersionCheckSignal payload. When its status is not OK, the command logs a
 * VersionCheck event with a sub-error id picked from the status code, and attaches the server and
 * client data versions and the server version.
 */
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.dao;
using com.elroria.assetbundle.environment.model;
using com.elroria.assetbundle.locale.model;
using com.elroria.actionRTS.ui.controller.services;
using com.elroria.actionRTS.tutorial.controller.services;
using com.elroria.environment.environments;
using com.elroria.externalLogging.config;
using com.elroria.externalLogging.controller.services;
using com.elroria.externalLogging.vos;
using com.elroria.gameEntity.model;
using com.elroria.ggLog;
using static Gen.Com.Elroria.Rts.Commands.Data.DataStatusCodeNetwork;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using com.elroria.network.model;
using System;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.injector;

namespace com.elroria.externalLogging.controller
{
    public class LogVersionCheckCommand : Command
    {
        [Inject]
        public BalancingModel BalancingModel { get; set; }

        [Inject]
        public ResponseVersionCheckNetwork Response { get; set; }

        /// <summary>
        /// Maps the status to a sub-error id within the VersionCheck 10000 range.
        /// CLIENT_VERSION_TOO_OLD gives 10001, CLIENT_VERSION_TOO_NEW 10002, XML_VERSION_TOO_OLD
        /// 10003 and XML_VERSION_TOO_NEW 10004. Any other status gives "0000".
        /// </summary>
        public string SubErrorId
        {
            get
            {
                switch (Response.StatusCode.Value)
                {
                    case DataStatusCodeType.XML_VERSION_TOO_NEW:
                        return "10004";

                    case DataStatusCodeType.XML_VERSION_TOO_OLD:
                        return "10003";

                    case DataStatusCodeType.CLIENT_VERSION_TOO_NEW:
                        return "10002";

                    case DataStatusCodeType.CLIENT_VERSION_TOO_OLD:
                        return "10001";

                    default:
                        return "0000";
                }
            }
        }

        public override void Execute()
        {
            // OK responses log nothing, so the "0000" sub-error only appears for failure codes
            // missing from the switch above.
            if (Response.StatusCode.Value != DataStatusCodeType.OK)
            {
                ExtLogVO logVo = new ExtLogVO(ExtLogEventIDConstants.VersionCheck, SubErrorId, "Version Check Failed!");
                // The server and client XML versions go into one entry, so a mismatch between them
                // shows in that entry.
                logVo.LogData.AddField("serverXmlVersion", Response.ItemXmlVersionServer);
                logVo.LogData.AddField("clientXmlVersion", BalancingModel.VersionInfoVO.Version);
                logVo.LogData.AddField("serverVersion", Response.ServerVersion);
                GGLog.LogToSplunk(logVo);
            }
        }
    }
}
