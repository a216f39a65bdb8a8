/*
 * Declares a SOAP client for a product catalog service and the XML types of its search and lookup
 * calls. A caller fills an ItemSearch or ItemLookup with its key, tag and one or more requests.
 * The client hands that object to Invoke along with the service namespace and gets back a typed
 * response. Each response holds Items blocks, and each block carries its request's errors, the
 * result and page counts, and the found Item records with their attributes, images, related
 * products, reviews and browse nodes. Arrays marked XmlElement serialize as repeated sibling
 * elements, while those marked XmlArrayItem sit inside a wrapper element named after the property.
 */
using System.Xml.Serialization;

namespace AmazonNewApi.com.amazon.webservices {

    /// <summary>
    /// Client of the product advertising SOAP service: the operations and the request and answer
    /// types that the helper uses, serialized in the service's namespace.
    /// </summary>
    public partial class AWSECommerceService : Microsoft.Web.Services3.WebServicesClientProtocol {

        /// <summary>
        /// Both operations pass this same namespace to Invoke with their request object.
        /// </summary>
        public const string Namespace = "http://webservices.amazon.com/AWSECommerceService/2011-08-01";

        public ItemSearchResponse ItemSearch(ItemSearch ItemSearch1) {
            return Invoke<ItemSearchResponse>(ItemSearch1, Namespace);
        }

        public ItemLookupResponse ItemLookup(ItemLookup ItemLookup1) {
            return Invoke<ItemLookupResponse>(ItemLookup1, Namespace);
        }
    }

    public partial class ItemSearch {
        public string AWSAccessKeyId { get; set; }
        public string AssociateTag { get; set; }
        /// <summary>
        /// Each array entry becomes its own Request element directly under ItemSearch, with no
        /// wrapper, so one call can carry several searches.
        /// </summary>
        [XmlElement("Request")]
        public ItemSearchRequest[] Request { get; set; }
    }

    public partial class ItemSearchRequest {
        public string Keywords { get; set; }
        public string ItemPage { get; set; }
        [XmlElement("ResponseGroup")]
        public string[] ResponseGroup { get; set; }
        public string SearchIndex { get; set; }
    }

    public partial class ItemLookup {
        public string AWSAccessKeyId { get; set; }
        public string AssociateTag { get; set; }
        [XmlElement("Request")]
        public ItemLookupRequest[] Request { get; set; }
    }

    /// <summary>
    /// EAN is the only declared member and also the enum's default value, and XmlSerializer writes
    /// it by its name.
    /// </summary>
    public enum ItemLookupRequestIdType {
        EAN,
    }

    public partial class ItemLookupRequest {
        public ItemLookupRequestIdType IdType { get; set; }
        [XmlElement("ItemId")]
        public string[] ItemId { get; set; }
    }

    public partial class ItemSearchResponse {
        [XmlElement("Items")]
        public Items[] Items { get; set; }
    }

    public partial class ItemLookupResponse {
        [XmlElement("Items")]
        public Items[] Items { get; set; }
    }

    public partial class Items {
        public Request Request { get; set; }
        /// <summary>
        /// Both counts arrive as text and are not parsed into numbers here.
        /// </summary>
        public string TotalResults { get; set; }
        public string TotalPages { get; set; }
        [XmlElement("Item")]
        public Item[] Item { get; set; }
    }

    public partial class Request {
        /// <summary>
        /// Read from an Errors element that wraps one Error element per entry.
        /// </summary>
        [XmlArrayItem("Error")]
        public ErrorsError[] Errors { get; set; }
    }

    public partial class ErrorsError {
        public string Message { get; set; }
    }

    public partial class Item {
        public string ASIN { get; set; }
        public string DetailPageURL { get; set; }
        public Image SmallImage { get; set; }
        public Image MediumImage { get; set; }
        public Image LargeImage { get; set; }
        public ItemAttributes ItemAttributes { get; set; }
        [XmlArrayItem("SimilarProduct")]
        public ItemSimilarProduct[] SimilarProducts { get; set; }
        [XmlArrayItem("EditorialReview")]
        public EditorialReview[] EditorialReviews { get; set; }
        public BrowseNodes BrowseNodes { get; set; }
    }

    public partial class Image {
        public string URL { get; set; }
    }

    public partial class ItemSimilarProduct {
        public string ASIN { get; set; }
    }

    public partial class EditorialReview {
        public string Content { get; set; }
    }

    public partial class BrowseNodes {
        [XmlElement("BrowseNode")]
        public BrowseNode[] BrowseNode { get; set; }
    }

    public partial class BrowseNode {
        public string Name { get; set; }
        /// <summary>
        /// Each ancestor is itself a BrowseNode that may hold its own Ancestors, so the nesting
        /// climbs the node tree one level at a time.
        /// </summary>
        [XmlArrayItem("BrowseNode")]
        public BrowseNode[] Ancestors { get; set; }
    }

    public partial class ItemAttributes {
        /// <summary>
        /// One Author element per author, repeated directly inside ItemAttributes.
        /// </summary>
        [XmlElement("Author")]
        public string[] Author { get; set; }
        public string Binding { get; set; }
        public string EAN { get; set; }
        public string Edition { get; set; }
        public string ISBN { get; set; }
        [XmlArrayItem("Language")]
        public ItemAttributesLanguage[] Languages { get; set; }
        public Price ListPrice { get; set; }
        public string Manufacturer { get; set; }
        public string NumberOfPages { get; set; }
        public ItemAttributesPackageDimensions PackageDimensions { get; set; }
        public string PublicationDate { get; set; }
        public string Publisher { get; set; }
        public string Title { get; set; }
    }

    public partial class ItemAttributesLanguage {
        public string Name { get; set; }
        public string Type { get; set; }
    }

    public partial class Price {
        public string FormattedPrice { get; set; }
    }

    public partial class ItemAttributesPackageDimensions {
        public DecimalWithUnits Height { get; set; }
        public DecimalWithUnits Length { get; set; }
        public DecimalWithUnits Weight { get; set; }
        public DecimalWithUnits Width { get; set; }
    }

    public partial class DecimalWithUnits {
        [XmlAttribute]
        public string Units { get; set; }
        /// <summary>
        /// The number is the element's text and Units is its attribute, so a Weight element with
        /// Units set to pounds and text 150 gives Value 150 and Units pounds; text that is not a
        /// decimal makes deserialization fail.
        /// </summary>
        [XmlText]
        public decimal Value { get; set; }
    }
}
