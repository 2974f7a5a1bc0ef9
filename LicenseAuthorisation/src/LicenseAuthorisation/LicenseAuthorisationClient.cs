using System.ServiceModel;
using System.ServiceModel.Channels;

namespace LicenseAuthorisation
{
    // Client of the licence service (service reference "LicenseAuthorisation"): the operations of
    // ILicenseAuthorisation that the application calls, handed to the channel. The application builds
    // the binding and the address itself (clsCommon.SetLicenseAuthorisationURL).
    public partial class LicenseAuthorisationClient : ClientBase<ILicenseAuthorisation>
    {
        public LicenseAuthorisationClient(Binding binding, EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public string GenKey2(LicenseAuthorisationProperty objLicenseAuthorisationProperty)
        {
            return base.Channel.GenKey2(objLicenseAuthorisationProperty);
        }

        public string Registration(LicenseAuthorisationProperty objLicenseAuthorisationProperty)
        {
            return base.Channel.Registration(objLicenseAuthorisationProperty);
        }

        public string ContinueCheckAuthorisation(LicenseAuthorisationProperty objLicenseAuthorisationProperty)
        {
            return base.Channel.ContinueCheckAuthorisation(objLicenseAuthorisationProperty);
        }
    }
}
