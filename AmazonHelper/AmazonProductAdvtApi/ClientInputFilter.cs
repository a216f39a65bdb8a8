/*
 * A SOAP filter whose ProcessMessage hands back Continue for every envelope, so messages pass
 * through without being read or changed.
 */
using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Design;

namespace AmazonHelper.AmazonProductAdvtApi
{
    internal class ClientInputFilter : SoapFilter
    {
        public override SoapFilterResult ProcessMessage(SoapEnvelope envelope)
        {
            return SoapFilterResult.Continue;
        }
    }
}
