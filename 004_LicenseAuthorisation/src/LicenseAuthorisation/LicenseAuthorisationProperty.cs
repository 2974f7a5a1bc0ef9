using System;
using System.Runtime.Serialization;

namespace LicenseAuthorisation
{
    // Data contract of the licence service (service reference "LicenseAuthorisation"), as svcutil
    // generates it from the service's metadata. Only the members that the application sets are kept;
    // members the service sends that are not declared here are kept in ExtensionData.
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "LicenseAuthorisationProperty", Namespace = "http://schemas.datacontract.org/2004/07/LicenseAuthorisation")]
    [Serializable]
    public partial class LicenseAuthorisationProperty : object, IExtensibleDataObject
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;

        [OptionalField]
        private string CompanyNameField;

        [OptionalField]
        private string EmailField;

        [OptionalField]
        private string IpAddressField;

        [OptionalField]
        private string Key1Field;

        [OptionalField]
        private string Key2Field;

        [OptionalField]
        private string MacAddressField;

        [OptionalField]
        private string NotificationCountField;

        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionDataField; }
            set { this.extensionDataField = value; }
        }

        [DataMember]
        public string CompanyName
        {
            get { return this.CompanyNameField; }
            set { this.CompanyNameField = value; }
        }

        [DataMember]
        public string Email
        {
            get { return this.EmailField; }
            set { this.EmailField = value; }
        }

        [DataMember]
        public string IpAddress
        {
            get { return this.IpAddressField; }
            set { this.IpAddressField = value; }
        }

        [DataMember]
        public string Key1
        {
            get { return this.Key1Field; }
            set { this.Key1Field = value; }
        }

        [DataMember]
        public string Key2
        {
            get { return this.Key2Field; }
            set { this.Key2Field = value; }
        }

        [DataMember]
        public string MacAddress
        {
            get { return this.MacAddressField; }
            set { this.MacAddressField = value; }
        }

        [DataMember]
        public string NotificationCount
        {
            get { return this.NotificationCountField; }
            set { this.NotificationCountField = value; }
        }
    }
}
