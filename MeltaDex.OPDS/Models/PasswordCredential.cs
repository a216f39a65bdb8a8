/*
 * Holds a resource name, user name and password for a catalog; the parameterless constructor lets
 * it be created while the catalog list is deserialized.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace MeltaDex.OPDS.Models
{
    public sealed class PasswordCredential
    {
        public string Password { get; set; }

        public string Resource { get; set; }

        public string UserName { get; set; }

        public PasswordCredential([In] string resource, [In] string userName, [In] string password)
        {
            Resource = resource;
            UserName = userName;
            Password = password;
        }

        public PasswordCredential()
        {

        }

        public void RetrievePassword()
        {
        }
    }
}
