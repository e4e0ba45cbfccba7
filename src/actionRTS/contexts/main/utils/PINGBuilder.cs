/*
 * Collects the player id, the current server instance, the network id and a fixed game id into a
 * PINGVO, and renders it in two text forms. Both string builders call CreatePINGVO, so every call
 * reads the current login and server state.
 */
using com.elroria.environment.environments;
using com.elroria.network.model;
using com.elroria.actionRTS.contexts.main.utils.vos;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.contexts.main.model.localData;

namespace com.elroria.actionRTS.contexts.main.utils
{
    public static class PINGBuilder
    {
        public static PINGVO CreatePINGVO(IPlayerDAO playerDAO, IServerConfigurationModel serverConfig, IEnvironment environment)
        {
            PlayerLocalData playerInfo = playerDAO.GetPlayerLoginInfo();
            PINGVO pingVO = new PINGVO
            {
                PlayerId = playerInfo == null ? 0 : playerInfo.PlayerId,
                InstanceId = serverConfig.CurrentServerInstance.Instance,
                NetworkId = environment.NetworkId,
                GameId = 29
            };
            return pingVO;
        }

        public static string CreatePINGJSON(IPlayerDAO playerDAO, IServerConfigurationModel serverConfig, IEnvironment environment)
        {
            PINGVO pingVO = CreatePINGVO(playerDAO, serverConfig, environment);
            // Keys are single letters written without quotes. For example, player 42, instance 3
            // and network 1 give "{p:42,i:3,n:1,g:29}".
            string s = "{p:" + pingVO.PlayerId;
            s += ",i:" + pingVO.InstanceId;
            s += ",n:" + pingVO.NetworkId;
            s += ",g:"+pingVO.GameId+"}";
            return s;
        }
        
        public static string CreateGNIP(IPlayerDAO playerDAO, IServerConfigurationModel serverConfig, IEnvironment environment)
        {
            PINGVO pingVO = CreatePINGVO(playerDAO, serverConfig, environment);
            // Writes the same fields in reverse order, joined by dashes, so the same example gives
            // "29-1-3-42".
            string gnip = pingVO.GameId +"-"+ pingVO.NetworkId +"-"+ pingVO.InstanceId +"-"+ pingVO.PlayerId;
            return gnip;
        }

    }

}
