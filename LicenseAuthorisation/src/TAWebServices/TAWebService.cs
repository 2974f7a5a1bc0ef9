using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace TAWebServices
{
    // SOAP client of the access service (web reference "TAWebServices", TAWebService.asmx):
    // SOAP 1.1, document/literal, namespace http://tempuri.org/. The caller sets Url.
    [WebServiceBinding(Name = "TAWebServiceSoap", Namespace = "http://tempuri.org/")]
    public class TAWebService : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://tempuri.org/CheckAccess", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public clsAccess CheckAccess(string siteURL)
        {
            return (clsAccess)Invoke("CheckAccess", new object[] { siteURL })[0];
        }
    }
}
