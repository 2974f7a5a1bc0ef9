using System.Xml.Serialization;

namespace TAWebServices
{
    // Answer of the access service's CheckAccess (web reference "TAWebServices").
    [XmlType(Namespace = "http://tempuri.org/")]
    public class clsAccess
    {
        public bool IsAccessEnabled { get; set; }

        public string AccessMessage { get; set; }
    }
}
