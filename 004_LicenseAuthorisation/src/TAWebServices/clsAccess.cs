using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace TAWebServices
{
    // Answer of the access service's CheckAccess (web reference "TAWebServices"), as
    // "Add Web Reference" generates it from the service's WSDL.
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.1")]
    [Serializable]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://tempuri.org/")]
    public partial class clsAccess
    {
        private bool isAccessEnabledField;

        private string accessMessageField;

        public bool IsAccessEnabled
        {
            get { return this.isAccessEnabledField; }
            set { this.isAccessEnabledField = value; }
        }

        public string AccessMessage
        {
            get { return this.accessMessageField; }
            set { this.accessMessageField = value; }
        }
    }
}
