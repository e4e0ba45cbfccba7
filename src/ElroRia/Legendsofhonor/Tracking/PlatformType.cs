/*
 * Numbers platforms from 0 to 6, where 0 marks an unknown platform and is the enum default.
 */
namespace Elroria.Legendsofhonor.Tracking
{
    public enum PlatformType
    {
        UNKNOWN                 = 0,
        WEB                     = 1,
        IOS                     = 2,
        ANDROID                 = 3,
        FACEBOOK                = 4,
        STEAM                   = 5,
        SELF_PUBLISHED          = 6
    }
}
