// 언어 코드 문자열 (ValrefenModuleManager.CallC2SGetLanguage() 의 값)
public static class ConstString
{
    /// <summary>
    /// String constants to compare against a language code; each value spells its own field name,
    /// so matching is exact and case-sensitive.
    /// </summary>
    public static class Language
    {
        public const string KOR = "KOR";
        public const string ENG = "ENG";
        public const string JPN = "JPN";
        public const string ZHO = "ZHO";
        public const string CHI = "CHI";
    }
}
