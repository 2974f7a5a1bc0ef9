// STAND-IN, not the real service. The outside licence service (WCF, /WCF_Service/LicenseAuthorisation.svc,
// contract LicenseAuthorisation.ILicenseAuthorisation) and the access service (ASMX,
// /TAWebServices/TAWebService.asmx, CheckAccess) can't be had here. This program answers both on
// 127.0.0.1 and ALWAYS REFUSES: every SOAP call to the licence service gets a SOAP 1.1 fault
// (HTTP 500), and CheckAccess answers IsAccessEnabled=false. It issues no key and passes no check.
// Anything else gets 404. Each request's path and SOAPAction are written to stdout.
//
// Start: mono stubs/LicenseService/bin/LicenseService.exe http://127.0.0.1:8091/
using System;
using System.Net;
using System.Text;

namespace LicenseService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(args.Length > 0 ? args[0] : "http://127.0.0.1:8091/");
            listener.Start();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string path = context.Request.Url.AbsolutePath;
                string action = (context.Request.Headers["SOAPAction"] ?? string.Empty).Trim('"');
                int status = 404;
                string body = "Not found.";
                if (context.Request.HttpMethod == "POST" && path.Equals("/WCF_Service/LicenseAuthorisation.svc", StringComparison.OrdinalIgnoreCase))
                {
                    // Every operation of the contract is refused, as a WCF service refuses with FaultException.
                    status = 500;
                    body = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><s:Fault><faultcode>s:Client</faultcode>"
                        + "<faultstring xml:lang=\"en-US\">The licence service refuses the request (" + action.Substring(action.LastIndexOf('/') + 1)
                        + "): this is a stand-in that grants no licence and issues no key.</faultstring></s:Fault></s:Body></s:Envelope>";
                }
                else if (path.Equals("/TAWebServices/TAWebService.asmx", StringComparison.OrdinalIgnoreCase) && action == "http://tempuri.org/CheckAccess")
                {
                    status = 200;
                    body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">"
                        + "<soap:Body><CheckAccessResponse xmlns=\"http://tempuri.org/\"><CheckAccessResult><IsAccessEnabled>false</IsAccessEnabled>"
                        + "<AccessMessage>Access to this site is not enabled by the access service.</AccessMessage>"
                        + "</CheckAccessResult></CheckAccessResponse></soap:Body></soap:Envelope>";
                }
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = status == 404 ? "text/plain; charset=utf-8" : "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + context.Request.HttpMethod + " " + path + " SOAPAction=\"" + action + "\" -> " + status);
            }
        }
    }
}
