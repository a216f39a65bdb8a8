using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Design;

namespace AmazonHelper.AmazonProductAdvtApi
{
    /// <summary>
    /// Signs each request for the product service: the access key id, a UTC time stamp and the
    /// HMAC-SHA256 of the operation name and the time stamp, keyed with the secret, go into the
    /// SOAP header. Answers pass through unchanged.
    /// </summary>
    public class AmazonHmacAssertion : PolicyAssertion
    {
        public const string SecurityNamespace = "http://security.amazonaws.com/doc/2007-01-01/";

        private readonly string accessKeyId;
        private readonly string secretKey;

        /// <summary>
        /// The associate tag travels in the request's body; the signature does not cover it.
        /// </summary>
        public AmazonHmacAssertion(string accessKeyId, string secretKey, string associateTag)
        {
            this.accessKeyId = accessKeyId;
            this.secretKey = secretKey;
        }

        public Policy Policy()
        {
            return new Policy(this);
        }

        public override SoapFilter CreateClientOutputFilter()
        {
            return new ClientOutputFilter(accessKeyId, secretKey);
        }

        public override SoapFilter CreateClientInputFilter()
        {
            return new ClientInputFilter();
        }
    }

    internal class ClientOutputFilter : SoapFilter
    {
        private readonly string accessKeyId;
        private readonly byte[] secretKey;

        public ClientOutputFilter(string accessKeyId, string secretKey)
        {
            this.accessKeyId = accessKeyId;
            this.secretKey = Encoding.UTF8.GetBytes(secretKey);
        }

        public override SoapFilterResult ProcessMessage(SoapEnvelope envelope)
        {
            var operation = envelope.Body.FirstChild.LocalName;
            var timestamp = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
            using (var hmac = new HMACSHA256(secretKey))
            {
                var signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(operation + timestamp)));
                AddHeader(envelope, "AWSAccessKeyId", accessKeyId);
                AddHeader(envelope, "Timestamp", timestamp);
                AddHeader(envelope, "Signature", signature);
            }
            return SoapFilterResult.Continue;
        }

        private static void AddHeader(SoapEnvelope envelope, string name, string value)
        {
            var element = envelope.CreateElement("aws", name, AmazonHmacAssertion.SecurityNamespace);
            element.InnerText = value;
            envelope.Header.AppendChild(element);
        }
    }
}
