// Stands in for WSE 3.0's Microsoft.Web.Services3.WebServicesClientProtocol, the base class of
// 002 WebReferences/EbsrvService; no package registry serves WSE 3.0. The client uses no WSE
// feature (no policies, no security tokens, no MTOM), only the members it inherits from
// SoapHttpClientProtocol, so this class adds nothing to it.
namespace Microsoft.Web.Services3
{
    public class WebServicesClientProtocol : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
    }
}
