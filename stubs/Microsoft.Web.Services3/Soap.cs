// Stand-in for WSE 3.0's SOAP message, filter and client protocol: a client posts a SOAP 1.1
// envelope to its Destination, after the policy's output filters have run on it, and reads the
// answer back through the policy's input filters.
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Web.Services3.Design;

namespace Microsoft.Web.Services3
{
    public class SoapEnvelope : XmlDocument
    {
        public const string Namespace = "http://schemas.xmlsoap.org/soap/envelope/";

        public SoapEnvelope()
        {
            AppendChild(CreateElement("soap", "Envelope", Namespace));
            DocumentElement.AppendChild(CreateElement("soap", "Header", Namespace));
            DocumentElement.AppendChild(CreateElement("soap", "Body", Namespace));
        }

        public XmlElement Header => (XmlElement)DocumentElement.GetElementsByTagName("Header", Namespace)[0];

        public XmlElement Body => (XmlElement)DocumentElement.GetElementsByTagName("Body", Namespace)[0];
    }

    public enum SoapFilterResult
    {
        Continue,
        Terminate
    }

    public abstract class SoapFilter
    {
        public abstract SoapFilterResult ProcessMessage(SoapEnvelope envelope);
    }

    public class WebServicesClientProtocol
    {
        private static readonly HttpClient client = new HttpClient();
        private Policy policy = new Policy();

        public System.Uri Destination { get; set; }

        public void SetPolicy(Policy policy)
        {
            this.policy = policy;
        }

        /// <summary>
        /// Sends the request object, serialized into the envelope's body, as the SOAP action named
        /// by the request's element, and returns the body's answer. A SOAP fault throws.
        /// </summary>
        protected TResponse Invoke<TResponse>(object request, string ns)
        {
            var envelope = new SoapEnvelope();
            var body = new XmlDocument();
            using (var writer = body.CreateNavigator().AppendChild())
            {
                new XmlSerializer(request.GetType(), ns).Serialize(writer, request);
            }
            envelope.Body.AppendChild(envelope.ImportNode(body.DocumentElement, true));
            if (policy.Assertions.Select(a => a.CreateClientOutputFilter()).Any(f => f != null && f.ProcessMessage(envelope) == SoapFilterResult.Terminate))
            {
                return default(TResponse);
            }

            var content = new StringContent(envelope.OuterXml, Encoding.UTF8, "text/xml");
            content.Headers.Add("SOAPAction", "\"" + ns + "/" + envelope.Body.FirstChild.LocalName + "\"");
            var response = client.PostAsync(Destination, content).GetAwaiter().GetResult();

            var answer = new SoapEnvelope();
            answer.Load(new StringReader(response.Content.ReadAsStringAsync().GetAwaiter().GetResult()));
            foreach (var filter in policy.Assertions.Select(a => a.CreateClientInputFilter()).Where(f => f != null))
            {
                filter.ProcessMessage(answer);
            }
            var result = answer.Body.FirstChild as XmlElement;
            if (result == null || (result.LocalName == "Fault" && result.NamespaceURI == SoapEnvelope.Namespace))
            {
                throw new System.Net.WebException("SOAP fault: " + answer.Body.InnerText);
            }
            return (TResponse)new XmlSerializer(typeof(TResponse), ns).Deserialize(new XmlNodeReader(result));
        }
    }
}
