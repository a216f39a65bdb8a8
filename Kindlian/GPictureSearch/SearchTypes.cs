/*
 * Defines the option enums for a search client. They cover request status, search kind, result
 * ordering and size, host and result languages, and image size, color, file type and kind filters.
 * The enums hold only names and ordinal values, with no attributes or mapping tables.
 */
namespace Kindlian.GPictureSearch
{
    /// <summary>
    /// Values count from 0 in declaration order, so an uninitialized SearchStatus field reads as
    /// Connecting.
    /// </summary>
    public enum SearchStatus
    {
          Connecting
        , ResultsReceived
        , Complete
        , Error
    }

    public enum SearchType
    {
        Web,
        Image,
        Video,
        Book,
        Local,
        News,
        Blog,
        Patent
    }

    public enum SearchScoring
    {
        Relevance,
        Date,
        DateAscending
    }

    public enum SearchResultSize
    {
        Small,
        Large
    }
    /// <summary>
    /// Values are numbered implicitly from 0 in declaration order. Inserting or reordering a name
    /// shifts every later number, so anything stored as a number would then read differently.
    /// </summary>
    public enum SearchHostLang
    {
        Afrikaans
        , Albanian
        , Amharic
        , Arabic
        , Azerbaijani
        , Basque
        , Belarusian
        , Bengali
        , Bihari
        , Bosnian
        , Bulgarian
        , Catalan
        , ChineseSimplified
        , ChineseTraditional
        , Croatian
        , Czech
        , Danish
        , Dutch
        , English
        , Esperanto
        , Estonian
        , Faroese
        , Finnish
        , French
        , Frisian
        , Galician
        , Georgian
        , German
        , Greek
        , Gujarati
        , Hebrew
        , Hindi
        , Hungarian
        , Icelandic
        , Indonesian
        , Interlingua
        , Irish
        , Italian
        , Japanese
        , Javanese
        , Kannada
        , Korean
        , Latin
        , Latvian
        , Lithuanian
        , Macedonian
        , Malay
        , Malayam
        , Maltese
        , Marathi
        , Nepali
        , Norwegian
        , NorwegianNynorsk
        , Occitan
        , Persian
        , Polish
        , PortugueseBrazil
        , PortuguesePortugal
        , Punjabi
        , Romanian
        , Russian
        , Scots_Gaelic
        , Serbian
        , Sinhalese
        , Slovak
        , Slovenian
        , Spanish
        , Sudanese
        , Swahili
        , Swedish
        , Tagalog
        , Tamil
        , Telugu
        , Thai
        , Tigrinya
        , Turkish
        , Ukrainian
        , Urdu
        , Uzbek
        , Vietnamese
        , Welsh
        , Xhosa
        , Zulu
    }

    /// <summary>
    /// All is pinned to 0, so a default-initialized field reads as All; Icon, Medium and Large
    /// follow as 1, 2 and 3.
    /// </summary>
    public enum SearchImageSize
    {
          All = 0
        , Icon
        , Medium
        , Large
    }

    /// <summary>
    /// All is 0 as well; Transparent, Grayscale and Color take 1 to 3.
    /// </summary>
    public enum SearchImageColor
    {
          All = 0
        , Transparent
        , Grayscale
        , Color
    }

    /// <summary>
    /// All is 0; Jpg through Bmp take 1 to 4.
    /// </summary>
    public enum SearchImageFileType
    {
          All = 0
        , Jpg
        , Png
        , Gif
        , Bmp
    }

    public enum SearchImageType
    {
          All = 0
        , Face
        , Photo
        , Clipart
    }

    /// <summary>
    /// All comes first and is therefore 0 implicitly, matching the image filter enums where All is
    /// set to 0 explicitly.
    /// </summary>
    public enum SearchResultLang
    {
        All,
        Arabic,
        Bulgarian,
        Catalan,
        ChineseSimplified,
        ChineseTraditional,
        Croatian,
        Czech,
        Danish,
        Dutch,
        English,
        Estonian,
        Finnish,
        French,
        German,
        Greek,
        Hebrew,
        Hungarian,
        Icelandic,
        Indonesian,
        Italian,
        Japanese,
        Korean,
        Latvian,
        Lithuanian,
        Norwegian,
        Polish,
        Portuguese,
        Romanian,
        Russian,
        Serbian,
        Slovak,
        Slovenian,
        Spanish,
        Swedish,
        Turkish
    }

}
