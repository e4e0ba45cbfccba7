/*
 * Class with no members; an instance carries no data beyond its type.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos
{
    public class KickMemberResponseVo
    {
    }
}
