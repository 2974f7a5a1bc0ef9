using System.Runtime.Serialization;

namespace LicenseAuthorisation
{
    // Data contract of the licence service (service reference "LicenseAuthorisation"), with the
    // members that the application sets.
    [DataContract(Name = "LicenseAuthorisationProperty", Namespace = "http://schemas.datacontract.org/2004/07/LicenseAuthorisation")]
    public partial class LicenseAuthorisationProperty
    {
        [DataMember]
        public string CompanyName { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string IpAddress { get; set; }

        [DataMember]
        public string Key1 { get; set; }

        [DataMember]
        public string Key2 { get; set; }

        [DataMember]
        public string MacAddress { get; set; }

        [DataMember]
        public string NotificationCount { get; set; }
    }
}
