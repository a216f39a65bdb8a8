// Stand-in for WSE 3.0's policy: the assertions whose filters a client runs on each message.
using System.Collections.Generic;

namespace Microsoft.Web.Services3.Design
{
    public class Policy
    {
        public Policy(params PolicyAssertion[] assertions)
        {
            Assertions.AddRange(assertions);
        }

        public List<PolicyAssertion> Assertions { get; } = new List<PolicyAssertion>();
    }

    public abstract class PolicyAssertion
    {
        public abstract SoapFilter CreateClientOutputFilter();

        public abstract SoapFilter CreateClientInputFilter();
    }
}
