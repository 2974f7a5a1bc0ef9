// STAND-IN, not the real service. The outside licence service (WCF, /WCF_Service/LicenseAuthorisation.svc,
// contract LicenseAuthorisation.ILicenseAuthorisation) and the access service (ASMX,
// /TAWebServices/TAWebService.asmx, CheckAccess) can't be had here. This program answers both on
// 127.0.0.1 and ALWAYS REFUSES: every SOAP call to the licence service gets a SOAP 1.1 fault
// (HTTP 500), and CheckAccess answers IsAccessEnabled=false. It issues no key and passes no check.
// Anything else gets 404. Each request's path and SOAPAction are written to stdout.
//
// Start: mono stubs/LicenseService/bin/LicenseService.exe http://127.0.0.1:8091/
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace LicenseService
{
    public static class Program
    {
        private const string DefaultPrefix = "http://127.0.0.1:8091/";
        private const string LicenseServicePath = "/WCF_Service/LicenseAuthorisation.svc";
        private const string AccessServicePath = "/TAWebServices/TAWebService.asmx";
        private const string CheckAccessAction = "http://tempuri.org/CheckAccess";
        private const string AccessMessage = "Access to this site is not enabled by the access service.";

        private static readonly object logLock = new object();

        public static int Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : DefaultPrefix;
            if (!prefix.EndsWith("/"))
            {
                prefix += "/";
            }

            Uri prefixUri;
            if (!Uri.TryCreate(prefix, UriKind.Absolute, out prefixUri) || prefixUri.Scheme != Uri.UriSchemeHttp)
            {
                Console.Error.WriteLine("LicenseService: the prefix must be an http URL, e.g. " + DefaultPrefix);
                return 2;
            }
            if (prefixUri.Host != "127.0.0.1")
            {
                Console.Error.WriteLine("LicenseService: binds to 127.0.0.1 only, not to " + prefixUri.Host);
                return 2;
            }

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            try
            {
                listener.Start();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("LicenseService: can't listen on " + prefix + ": " + ex.Message);
                return 1;
            }

            Log("LicenseService (stand-in, refuses every call) listening on " + prefix);
            Log("  licence service: " + prefix.TrimEnd('/') + LicenseServicePath);
            Log("  access service:  " + prefix.TrimEnd('/') + AccessServicePath);

            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    break;
                }
                catch (ObjectDisposedException)
                {
                    break;
                }
                ThreadPool.QueueUserWorkItem(Handle, context);
            }
            return 0;
        }

        private static void Handle(object state)
        {
            HttpListenerContext context = (HttpListenerContext)state;
            HttpListenerRequest request = context.Request;
            HttpListenerResponse response = context.Response;
            string path = request.Url.AbsolutePath;
            string action = (request.Headers["SOAPAction"] ?? string.Empty).Trim().Trim('"');
            int status = 404;

            try
            {
                string body = ReadBody(request);
                string operation = GetOperationName(body);

                if (request.HttpMethod == "POST" && string.Equals(path, LicenseServicePath, StringComparison.OrdinalIgnoreCase))
                {
                    // Every operation of the contract (GenKey2, Registration, ContinueCheckAuthorisation,
                    // ValidateExpiryDate, GetRegistrationInformation) and any other action: refused.
                    string name = action.Length > 0 ? action.Substring(action.LastIndexOf('/') + 1) : operation;
                    status = 500;
                    Write(response, status, "text/xml; charset=utf-8", Fault(name));
                }
                else if (request.HttpMethod == "POST" && string.Equals(path, AccessServicePath, StringComparison.OrdinalIgnoreCase)
                    && (action == CheckAccessAction || (action.Length == 0 && operation == "CheckAccess")))
                {
                    status = 200;
                    Write(response, status, "text/xml; charset=utf-8", CheckAccessResponse());
                }
                else
                {
                    Write(response, status, "text/plain; charset=utf-8", "Not found.");
                }
            }
            catch (Exception ex)
            {
                Log("error while answering " + path + ": " + ex.Message);
                try
                {
                    response.Abort();
                }
                catch (Exception)
                {
                }
            }

            Log(request.HttpMethod + " " + path + " SOAPAction=\"" + action + "\" -> " + status);
        }

        private static string ReadBody(HttpListenerRequest request)
        {
            if (!request.HasEntityBody)
            {
                return string.Empty;
            }
            using (StreamReader reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        // Local name of the first element in the SOAP Body, or "" when the body is not a SOAP envelope.
        private static string GetOperationName(string body)
        {
            if (body.Length == 0)
            {
                return string.Empty;
            }
            try
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.LoadXml(body);
                foreach (XmlNode node in document.DocumentElement.ChildNodes)
                {
                    if (node.NodeType == XmlNodeType.Element && node.LocalName == "Body")
                    {
                        foreach (XmlNode child in node.ChildNodes)
                        {
                            if (child.NodeType == XmlNodeType.Element)
                            {
                                return child.LocalName;
                            }
                        }
                    }
                }
            }
            catch (XmlException)
            {
            }
            return string.Empty;
        }

        // SOAP 1.1 fault, as a WCF service sends for FaultException(reason): code Sender (s:Client).
        private static string Fault(string operation)
        {
            string reason = "The licence service refuses the request"
                + (operation.Length > 0 ? " (" + operation + ")" : string.Empty)
                + ": this is a stand-in that grants no licence and issues no key.";
            return "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\">"
                + "<s:Body><s:Fault>"
                + "<faultcode>s:Client</faultcode>"
                + "<faultstring xml:lang=\"en-US\">" + SecurityElement.Escape(reason) + "</faultstring>"
                + "</s:Fault></s:Body></s:Envelope>";
        }

        // CheckAccess answer as an ASMX service writes it (document/literal, wrapped, http://tempuri.org/).
        private static string CheckAccessResponse()
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\""
                + " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">"
                + "<soap:Body><CheckAccessResponse xmlns=\"http://tempuri.org/\"><CheckAccessResult>"
                + "<IsAccessEnabled>false</IsAccessEnabled>"
                + "<AccessMessage>" + SecurityElement.Escape(AccessMessage) + "</AccessMessage>"
                + "</CheckAccessResult></CheckAccessResponse></soap:Body></soap:Envelope>";
        }

        private static void Write(HttpListenerResponse response, int status, string contentType, string text)
        {
            byte[] bytes = new UTF8Encoding(false).GetBytes(text);
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.OutputStream.Close();
            response.Close();
        }

        private static void Log(string text)
        {
            lock (logLock)
            {
                Console.Out.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text);
                Console.Out.Flush();
            }
        }
    }
}
