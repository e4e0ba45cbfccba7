/*
 * Four integer ids that PINGBuilder fills and the tracking fillers copy.
 */
namespace com.elroria.actionRTS.contexts.main.utils.vos
{
    public class PINGVO
    {
        public int PlayerId;
        public int InstanceId;
        public int NetworkId;
        public int GameId; 

    }
}
