/*
 * Holds fixed lookup tables in which a caller picks an entry by its position. Most entries are
 * key=value or key:value fragments shaped like URL query parameters, while a few tables hold
 * readable labels.
 */
namespace Kindlian.GPictureSearch
{
    /// <summary>
    /// Readonly only fixes which array each field points to. The elements stay writable, so
    /// changing one changes it for every user of the class.
    /// </summary>
    public static class ArgStrings
    {
        public static readonly string[] cmap = { "tbs=itp:clipart",  "tbs=itp:lineart", "tbs=itp:animated", "tbs=itp:face"};

        /// <summary>
        /// Index 0 repeats the clipart entry that opens several other tables, so the file-type
        /// choices run from index 1 (jpg) to index 4 (svg).
        /// </summary>
        public static readonly string[] ftmap = { "tbs=itp:clipart", "tbs=ft:jpg", "tbs=ft:png", "tbs=ft:gif", "tbs=ft:svg" };

        /// <summary>
        /// The index of each entry selects that language, so inserting a value shifts every later
        /// index.
        /// </summary>
        public static readonly string[] hlmap = { "hl=af", "hl=sq", "hl=am", "hl=ar", "hl=hy", "hl=az", "hl=eu",
            "hl=bn", "hl=bs", "hl=bg", "hl=ca", "hl=ceb", "hl=ny", "hl=zh-CN", "hl=zh-TW", "hl=co", "hl=hr", "hl=cs", "hl=da", 
            "hl=nl", "hl=en", "hl=eo", "hl=et", "hl=tl", "hl=fi", "hl=fr", "hl=fy", "hl=gl", "hl=ka", "hl=de", "hl=el", "hl=gu", 
            "hl=ht", "hl=ha", "hl=haw", "hl=iw", "hl=hi", "hl=hmn", "hl=hu", "hl=is", "hl=ig", "hl=id", "hl=iw", "hl=ga", "hl=it", 
            "hl=ja", "hl=jw", "hl=kn", "hl=kk", "hl=km", "hl=rw", "hl=ko", "hl=ku", "hl=ky", "hl=lo", "hl=la", "hl=lv", "hl=lt", 
            "hl=lb", "hl=mk", "hl=mg", "hl=ms", "hl=ml", "hl=mt", "hl=mi", "hl=mr", "hl=mn", "hl=my", "hl=ne", "hl=no", "hl=og", "hl=ps",
            "hl=fa", "hl=pl", "hl=pt", "hl=pa", "hl=ro", "hl=ru", "hl=sm", "hl=gd", "hl=sr", "hl=st", "hl=sn" };

        /// <summary>
        /// From index 1 on, entries have no tbs= prefix, unlike index 0.
        /// </summary>
        public static readonly string[] ismap = { "tbs=itp:clipart", "isz:m", "isz:i", "isz:lt" };

        /// <summary>
        /// Each entry after index 0 joins isz:lt and an islt value with a comma, so one index
        /// selects two settings.
        /// </summary>
        public static readonly string[] ismap2 = { "tbs=itp:clipart","isz:lt,islt:4mp", "isz:lt,islt:16mp", "isz:lt,islt:10mp", 
            "isz:lt,islt:qsvga", "isz:lt,islt:svga", "isz:lt,islt:xga", "isz:lt,islt:2mp" };

        public static readonly string[] itmap = { "tbs=itp:clipart", "itp:clipart", "itp:lineart", "itp:photo"};

        public static readonly string[] lrmap = { "tbs=itp:clipart","lr=lang_af", "lr=lang_ar", "lr=lang_bg", "lr=lang_bn", 
            "lr=lang_bs", "lr=lang_ca", "lr=lang_cs", "lr=lang_cy", "lr=lang_da", "lr=lang_de", "lr=lang_el", "lr=lang_en", 
            "lr=lang_eo", "lr=lang_es", "lr=lang_et", "lr=lang_eu", "lr=lang_fa", "lr=lang_fi", "lr=lang_fil", "lr=lang_fr", 
            "lr=lang_gu", "lr=lang_iw", "lr=lang_hi", "lr=lang_hr", "lr=lang_hu", "lr=lang_id", "lr=lang_is", "lr=lang_it", 
            "lr=lang_ja", "lr=lang_ko", "lr=lang_lt", "lr=lang_lv", "lr=lang_mk", "lr=lang_ml", "lr=lang_ms" };

        /// <summary>
        /// This table, like rsmap and sfmap, has no placeholder at index 0.
        /// </summary>
        public static readonly string[] lrtmap = { "lrt:1", "lrt:w", "lrt:d" };

        /// <summary>
        /// The first fifteen entries are readable category labels, not query fragments. The slots
        /// after them hold hl= entries and empty strings.
        /// </summary>
        public static readonly string[] nemap = { "Not Exterior", "Exterior", "Buildings", "Trees", "Sky", "Vehicles", "People", "Animal",
            "Food", "Natural Phenomenon", "Coastal", "Mountains",  "Streets", "Rural", "Sunset/Sunrise",
            "hl=mn", "", "hl=tl", "", "", "", "hl=hmn", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "hl=ro",
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

        public static readonly string[] ntmap = {"tbs=itp:clipart", "nt:n", "nt:p", "nt:f", "nt:cf", "nt:fff", "nt:t", "nt:o",
            "nt:fd", "nt:i", "nt:ft" }; 

        public static readonly string[] rmap = { "Google AI", "Google Classify" };

        public static readonly string[] rsmap = { "vis=demo1", "vsrc=sb"};

        /// <summary>
        /// Levels run off, medium, high, so a higher index gives a stricter setting.
        /// </summary>
        public static readonly string[] sfmap = { "safe=off", "safe=medium", "safe=high" };
    }
}
