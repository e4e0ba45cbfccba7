/*
 * Holds a single byte identifier as a compile-time constant, which is inlined at each use.
 */
namespace com.elroria.actionRTS.configurations
{
    public class ApplicationConstants {
        public const byte GameId = 29;
    }
}
