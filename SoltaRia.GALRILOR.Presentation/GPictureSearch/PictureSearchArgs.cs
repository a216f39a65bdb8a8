using System;
using System.Collections.Generic;
using SoltaRia.GALRILOR.GPictureSearch;

namespace SoltaRia.GALRILOR.Presentation.GPictureSearch
{
    public class PictureSearchArgs
    {
        SearchImageSize imageSize;
        SearchImageColor color;
        SearchImageType imageType;
        SearchImageFileType fileType;

        string searchDomain;
        string terms;
        SearchResultSize resultSize;
        SearchHostLang hostLang;
        string apiKey;
        int startIndex;

        public PictureSearchArgs()
        {
        }

        public SearchImageSize ImageSize
        {
            get { return imageSize; }
            set { imageSize = value; }
        }

        public SearchImageColor Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        ///  optional to specify the type of image we're searching for 
        /// </summary>
        public SearchImageType ImageType
        {
            get { return imageType; }
            set { imageType = value; }
        }


        /// <summary>
        /// optional to specify the file type of image we're searching for 
        /// </summary>
        public SearchImageFileType FileType
        {
            get { return fileType; }
            set { fileType = value; }
        }

        /// <summary>
        ///  optional to specify the domain to search images in 
        /// </summary>
        public string SearchDomain
        {
            get { return searchDomain; }
            set { searchDomain = value; }
        }
      

        /// <summary>
        /// required as a string with the word or words to search for 
        /// </summary>
        public string Terms
        {
            get { return terms; }
            set { terms = value; }
        }

        /// <summary>
        /// this is only set by the service, you may not change it 
        /// </summary>
        public string Version
        {
            get { return "1.0"; }
        }



        /// <summary>
        /// how many results should we ask for? Small, Large, Very large 
        /// </summary>
        public SearchResultSize ResultSize
        {
            get { return resultSize; }
            set { resultSize = value; }
        }

     
        /// <summary>
        /// Which language should we ask for results in? "en", "sr", "de" etc (all ISO-639-1 complient strings should work) 
        /// </summary>
        public SearchHostLang HostLang
        {
            get { return hostLang; }
            set { hostLang = value; }
        }

        /// <summary>
        /// if this was some service where you needed an API key you would PUT IT HERE 
        /// </summary>
        public string ApiKey
        {
            get { return apiKey; }
            set { apiKey = value; }
        }
        

        /// <summary>
        /// The first result to retrieve, use to page through (8 images/page)
        /// </summary>
        public int StartIndex
        {
            get { return startIndex; }
            set { startIndex = value; }
        }

        /// <summary>
        /// Fills in defaults before building the query, and writes them back into the fields, so
        /// the properties read differently after the first call.
        /// </summary>
        public string ToQueryString()
        {
            var args = new Dictionary<string, string>();
            // An undefined image type becomes photo, an unset (All) file type becomes Jpg, and an
            // undefined result size becomes large.
            imageType = imageType == SearchImageType.undefined ? SearchImageType.photo : imageType;
            fileType = fileType == SearchImageFileType.All ? SearchImageFileType.Jpg : fileType;
            resultSize =resultSize== SearchResultSize.undefined?SearchResultSize.large:resultSize;
            // Each parameter is set by key, so a repeated key would overwrite the earlier value
            // rather than add a second one.
            args[SearchQueryParams.key] = ApiKey;
            args[SearchQueryParams.v] = Version;
            args[SearchQueryParams.rsz] = ResultSize.ToEnumDescription();
            // The domain goes in front of the terms, separated by a space. With no domain set, the
            // query starts with a space, for example " tolkien".
            args[SearchQueryParams.q] = searchDomain + " " + Terms;
            args[SearchQueryParams.hl] = HostLang.ToEnumDescription();
            args[SearchQueryParams.start] = StartIndex.ToString();
            // Safe search is always sent as strict, and no property can change it.
            args[SearchQueryParams.safe] = SearchSafety.strict.ToString();
            // File type, image type, size and colour are sent as plain enum names. Result size and
            // host language go through ToEnumDescription instead.
            args[SearchQueryParams.as_filetype] = FileType.ToString();
            args[SearchQueryParams.imgtype] = ImageType.ToString();
            args[SearchQueryParams.imgsz] = ImageSize.ToString();
            args[SearchQueryParams.imgcolor] = Color.ToString();
            return GSearchClient.GetQueryString(args);
        }


    }
}
