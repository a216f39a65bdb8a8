namespace SoltaRia.GALRILOR.GPictureSearch
{
    /// <summary>
    /// Used to search for images in certain language.
    /// </summary>
    public enum SearchResultLang
    {
        /// <summary>
        /// Search Results in All languages.
        /// </summary>
        All,
        /// <summary>
        /// Search Results only in Arabic language.
        /// </summary>       
        Arabic,
        /// <summary>
        /// Search Results only in Bulgarian language.
        /// </summary>
        Bulgarian,
        /// <summary>
        /// Search Results only in Catalan language.
        /// </summary>
        Catalan,
        /// <summary>
        /// Search Results only in ChineseSimplified language.
        /// </summary>
        ChineseSimplified,
        /// <summary>
        /// Search Results only in ChineseTraditional language.
        /// </summary>
        ChineseTraditional,
        /// <summary>
        /// Search Results only in Croatian language.
        /// </summary>
        Croatian,
        /// <summary>
        /// Search Results only in Czech language.
        /// </summary>
        Czech,
        /// <summary>
        /// Search Results only in Danish language.
        /// </summary>
        Danish,
        /// <summary>
        /// Search Results only in Dutch language.
        /// </summary>
        Dutch,
        /// <summary>
        /// Search Results only in English language.
        /// </summary>
        English,
        /// <summary>
        /// Search Results only in Estonian language.
        /// </summary>
        Estonian,
        /// <summary>
        /// Search Results only in Finnish language.
        /// </summary>
        Finnish,
        /// <summary>
        /// Search Results only in French language.
        /// </summary>
        French,
        /// <summary>
        /// Search Results only in German language.
        /// </summary>
        German,
        /// <summary>
        /// Search Results only in Greek language.
        /// </summary>
        Greek,
        /// <summary>
        /// Search Results only in Hebrew language.
        /// </summary>
        Hebrew,
        /// <summary>
        /// Search Results only in Hungarian language.
        /// </summary>
        Hungarian,
        /// <summary>
        /// Search Results only in Icelandic language.
        /// </summary>
        Icelandic,
        /// <summary>
        /// Search Results only in Indonesian language.
        /// </summary>        
        Indonesian,
        /// <summary>
        /// Search Results only in Italian language.
        /// </summary>
        Italian,
        /// <summary>
        /// Search Results only in Japanese language.
        /// </summary>
        Japanese,
        /// <summary>
        /// Search Results only in Korean language.
        /// </summary>
        Korean,
        /// <summary>
        /// Search Results only in Latvian language.
        /// </summary>
        Latvian,
        /// <summary>
        /// Search Results only in Lithuanian language.
        /// </summary>
        Lithuanian,
        /// <summary>
        /// Search Results only in Norwegian language.
        /// </summary>
        Norwegian,
        /// <summary>
        /// Search Results only in Polish language.
        /// </summary>
        Polish,
        /// <summary>
        /// Search Results only in Portuguese language.
        /// </summary>
        Portuguese,
        /// <summary>
        /// Search Results only in Romanian language.
        /// </summary>
        Romanian,
        /// <summary>
        /// Search Results only in Russian language.
        /// </summary>
        Russian,
        /// <summary>
        /// Search Results only in Serbian language.
        /// </summary>
        Serbian,
        /// <summary>
        /// Search Results only in Slovak language.
        /// </summary>
        Slovak,
        /// <summary>
        /// Search Results only in Slovenian language.
        /// </summary>
        Slovenian,
        /// <summary>
        /// Search Results only in Spanish language.
        /// </summary>
        Spanish,        
        /// <summary>
        /// Search Results only in Swedish language.
        /// </summary>
        Swedish,        
        /// <summary>
        /// Search Results only in Turkish language.
        /// </summary>
        Turkish
    }
}
