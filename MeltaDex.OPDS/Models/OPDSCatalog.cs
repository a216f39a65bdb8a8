/*
 * Serializable settings for saved catalogs: each OPDSCatalog holds a title, an address, an image
 * and an optional credential, and OPDSCatalogs wraps the list under an opdscatalog XML root.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MeltaDex.OPDS.Models
{
    [Serializable]
    public class OPDSCatalog
    {
        public OPDSCatalog()
        {
        }

        public string Title { get; set; }

        public string Url { get; set; }

        public string Image { get; set; }
        public PasswordCredential Credential { get; set; }
    }

    [Serializable]
    [XmlRoot(ElementName = "opdscatalog", Namespace = "opds:shared")]
    public class OPDSCatalogs
    {
        /// <summary>
        /// The parameterless constructor lets XmlSerializer create instances.
        /// </summary>
        public OPDSCatalogs()
        {
        }

        public OPDSCatalogs(List<OPDSCatalog> catalogs)
        {
            this.Catalogs = catalogs;
        }

        public List<OPDSCatalog> Catalogs { get; set; }
    }
}
