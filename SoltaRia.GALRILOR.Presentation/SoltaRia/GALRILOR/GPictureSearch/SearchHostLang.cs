namespace SoltaRia.GALRILOR.GPictureSearch
{
    /// <summary>
    /// Host which will be used to search(English - www.google.com , French - www.google.fr etc...)
    /// </summary>
    public enum SearchHostLang
    {

        ///<summary>Afrikaans Lang</summary>
        Afrikaans,
        ///<summary>Albanian Lang</summary>        
        Albanian,
        ///<summary>Amharic Lang</summary>
        Amharic,
        ///<summary>Arabic Lang</summary>
        Arabic,
        ///<summary>Azerbaijani Lang</summary>
        Azerbaijani,
        ///<summary>Basque Lang</summary>
        Basque,
        ///<summary>Belarusian Lang</summary>
        Belarusian,
        ///<summary>Bengali Lang</summary>
        Bengali,
        ///<summary>Bihari Lang</summary>
        Bihari,
        ///<summary>Bosnian Lang</summary>
        Bosnian,
        ///<summary>Bulgarian Lang</summary>
        Bulgarian,
        ///<summary>Catalan Lang</summary>
        Catalan,
        ///<summary>ChineseSimplified Lang</summary>
        ChineseSimplified,
        ///<summary>ChineseTraditional Lang</summary>
        ChineseTraditional,
        ///<summary>Croatian Lang</summary>
        Croatian,
        ///<summary>Czech Lang</summary>
        Czech,
        ///<summary>Danish Lang</summary>
        Danish,
        ///<summary>Dutch Lang</summary>
        Dutch,
        ///<summary>English Lang</summary>
        English,
        ///<summary>Esperanto Lang</summary>
        Esperanto,
        ///<summary>Estonian Lang </summary>
        Estonian,
        ///<summary>Faroese Lang</summary>
        Faroese,
        ///<summary>Finnish Lang</summary>
        Finnish,
        ///<summary>French Lang</summary>
        French,
        ///<summary>Frisian Lang</summary>
        Frisian,
        ///<summary>Galician Lang</summary>
        Galician,
        ///<summary>Georgian Lang</summary>
        Georgian,
        ///<summary>German Lang</summary>
        German,
        ///<summary>Greek Lang</summary>
        Greek,
        ///<summary>Gujarati Lang</summary>
        Gujarati,
        ///<summary>Hebrew Lang</summary>
        Hebrew,
        ///<summary>Hindi Lang</summary>
        Hindi,
        ///<summary>Hungarian Lang</summary>
        Hungarian,
        ///<summary>Icelandic Lang</summary>
        Icelandic,
        ///<summary>Indonesian Lang</summary>
        Indonesian,
        ///<summary>Interlingua Lang</summary>
        Interlingua,
        ///<summary>Irish Lang</summary>
        Irish,
        ///<summary>Italian Lang</summary>
        Italian,
        ///<summary>Japanese Lang</summary>
        Japanese,
        ///<summary>Javanese Lang</summary>
        Javanese,
        ///<summary>Kannada Lang</summary>
        Kannada,
        ///<summary>Korean Lang</summary>
        Korean,
        ///<summary>Latin Lang</summary>
        Latin,
        ///<summary>Latvian Lang</summary>
        Latvian,
        ///<summary>Lithuanian Lang</summary>
        Lithuanian,
        ///<summary>Macedonian Lang</summary>
        Macedonian,
        ///<summary>Malay Lang</summary>
        Malay,
        ///<summary>Malayam Lang</summary>
        Malayam,
        ///<summary>Maltese Lang</summary>
        Maltese,
        ///<summary>Marathi Lang</summary>
        Marathi,
        ///<summary>Nepali Lang</summary>
        Nepali,
        ///<summary>Norwegian Lang</summary>
        Norwegian,
        ///<summary>NorwegianNynorsk Lang</summary>
        NorwegianNynorsk,
        ///<summary>Occitan Lang</summary>
        Occitan,
        ///<summary>Persian Lang</summary>
        Persian,
        ///<summary>Polish Lang</summary>
        Polish,
        ///<summary>PortugueseBrazil Lang</summary>
        PortugueseBrazil,
        ///<summary>PortuguesePortugal Lang</summary>
        PortuguesePortugal,
        ///<summary>Punjabi Lang</summary>
        Punjabi,
        ///<summary>Romanian Lang</summary>
        Romanian,
        ///<summary>Russian Lang</summary>
        Russian,
        ///<summary>Scots_Gaelic Lang</summary>
        Scots_Gaelic,
        ///<summary>Serbian Lang</summary>
        Serbian,
        ///<summary>Sinhalese Lang</summary>
        Sinhalese,
        ///<summary>Slovak Lang</summary>
        Slovak,
        ///<summary>Slovenian Lang</summary>
        Slovenian,
        ///<summary>Spanish Lang</summary>
        Spanish,
        ///<summary>Sudanese Lang</summary>
        Sudanese,
        ///<summary>Swahili Lang</summary>
        Swahili,
        ///<summary>Swedish Lang</summary>
        Swedish,        
        ///<summary>Tagalog Lang</summary>
        Tagalog,
        ///<summary>Tamil Lang</summary>
        Tamil,
        ///<summary>Telugu Lang</summary>
        Telugu,
        ///<summary>Thai Lang</summary>
        Thai,
        ///<summary>Tigrinya Lang</summary>
        Tigrinya,
        ///<summary>Turkish Lang</summary>
        Turkish,
        ///<summary>Ukrainian Lang</summary>
        Ukrainian,
        ///<summary>Urdu Lang</summary>
        Urdu,
        ///<summary>Uzbek Lang</summary>
        Uzbek,
        ///<summary>Vietnamese Lang</summary>
        Vietnamese,
        ///<summary>Welsh Lang</summary>
        Welsh,
        ///<summary>Xhosa Lang</summary>
        Xhosa,
        ///<summary>Zulu Lang</summary>
        Zulu


    }
}
