namespace BelteZo.Models.MoneyTransfer
{
    public static class PopularCountries
    {
        /// <summary>
        /// Converts a country code in either direction, chosen by its length. For example, "IN"
        /// gives "IND", and "IND" gives "IN".
        /// </summary>
        public static string GetCodeMapping(string code)
        {
            // Null, empty or whitespace-only input returns an empty string, never null.
            if (string.IsNullOrWhiteSpace(code))
            {
                return string.Empty;
            }

            switch (code.Length)
            {
                case 2:
                    return GetCode3FromCode2(code);
                case 3:
                    return GetCode2FromCode3(code);
                // Codes of any other length, and codes not in the tables, also yield an empty
                // string.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Only the seven countries listed in Code2 and Code3 are mapped. Lookup is case-sensitive,
        /// so "ind" yields an empty string.
        /// </summary>
        private static string GetCode2FromCode3(string code)
        {
            switch (code)
            {
                case Code3.India:
                    return Code2.India;
                case Code3.Pakistan:
                    return Code2.Pakistan;
                case Code3.Phillipines:
                    return Code2.Phillipines;
                case Code3.Nepal:
                    return Code2.Nepal;
                case Code3.SriLanka:
                    return Code2.SriLanka;
                case Code3.Bangladesh:
                    return Code2.Bangladesh;
                case Code3.UnitedArabEmirates:
                    return Code2.UnitedArabEmirates;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// This must stay the exact inverse of GetCode2FromCode3, so that a round trip returns the
        /// input.
        /// </summary>
        private static string GetCode3FromCode2(string code)
        {
            switch (code)
            {
                case Code2.India:
                    return Code3.India;
                case Code2.Pakistan:
                    return Code3.Pakistan;
                case Code2.Phillipines:
                    return Code3.Phillipines;
                case Code2.Nepal:
                    return Code3.Nepal;
                case Code2.SriLanka:
                    return Code3.SriLanka;
                case Code2.Bangladesh:
                    return Code3.Bangladesh;
                case Code2.UnitedArabEmirates:
                    return Code3.UnitedArabEmirates;
                default:
                    return string.Empty;
            }
        }

        public static class Code2
        {
            public const string India = "IN";
            public const string Pakistan = "PK";
            public const string Phillipines = "PH";
            public const string Nepal = "NP";
            public const string SriLanka = "LK";
            public const string Bangladesh = "BD";
            public const string UnitedArabEmirates = "AE";
        }

        /// <summary>
        /// These values are compared exactly, so a country added here needs a matching entry in
        /// Code2 and in both switches.
        /// </summary>
        public static class Code3
        {
            public const string India = "IND";
            public const string Pakistan = "PAK";
            public const string Phillipines = "PHL";
            public const string Nepal = "NPL";
            public const string SriLanka = "LKA";
            public const string Bangladesh = "BGD";
            public const string UnitedArabEmirates = "ARE";
        }
    }
}
