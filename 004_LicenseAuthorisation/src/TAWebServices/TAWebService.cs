using System;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace TAWebServices
{
    // SOAP client of the access service (web reference "TAWebServices", TAWebService.asmx), as
    // "Add Web Reference" generates it: SOAP 1.1, document/literal, namespace http://tempuri.org/.
    // The caller sets Url to AdminSiteURL + "/TAWebServices/TAWebService.asmx" before each call.
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "TAWebServiceSoap", Namespace = "http://tempuri.org/")]
    public partial class TAWebService : SoapHttpClientProtocol
    {
        public TAWebService()
        {
        }

        [SoapDocumentMethod("http://tempuri.org/CheckAccess", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public clsAccess CheckAccess(string siteURL)
        {
            object[] results = this.Invoke("CheckAccess", new object[] { siteURL });
            return ((clsAccess)(results[0]));
        }
    }
}
