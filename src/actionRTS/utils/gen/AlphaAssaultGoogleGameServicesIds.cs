// Auto Generated Code! Do not edit directly!
// Use Menu ApplicationContext/Utils/Generate/GoogleGameServices to generate.

namespace com.elroria.actionRTS.utils.gen
{
    public static class AlphaAssaultGoogleGameServicesIds
    {
        public const string achievement_achievement_5 = "YOUR_ACHIEVEMENT_ID_5";
        public const string achievement_achievement_1 = "YOUR_ACHIEVEMENT_ID_1";
        public const string achievement_achievement_2 = "YOUR_ACHIEVEMENT_ID_2";
        public const string achievement_achievement_3 = "YOUR_ACHIEVEMENT_ID_3";
        public const string achievement_achievement_4 = "YOUR_ACHIEVEMENT_ID_4";
    }
}
