namespace BelteZo.Models.MultiLanguage
{
    /// <summary>
    /// A language the app can be shown in.
    /// </summary>
    public class Language
    {
        public string Culture { get; set; }
        public string CountryCode { get; set; }
        public string Name { get; set; }
        public string NativeName { get; set; }
        public string Description { get; set; }
        public string TitleText { get; set; }
        public string ContinueText { get; set; }
        public bool IsVideoLanguage { get; set; }
    }
}
