/*
 * Holds a major, minor and revision number; ToString joins them with dots, giving, for example,
 * 1.4.0.
 */
namespace com.elroria.actionRTS.sqlite
{
    public class DatabaseVersion
    {
        public int majorVersion;
        public int minorVersion;
        public int revNumber;

        public override string ToString()
        {
            return majorVersion + "." + minorVersion + "." + revNumber;
        }
    }
}
