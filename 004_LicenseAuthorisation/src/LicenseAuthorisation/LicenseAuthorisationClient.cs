using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace LicenseAuthorisation
{
    // Client of the licence service (service reference "LicenseAuthorisation"), as svcutil generates
    // it: every operation of ILicenseAuthorisation is handed to the channel. The application builds
    // the binding and the address itself (clsCommon.SetLicenseAuthorisationURL), so only that
    // constructor is kept.
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class LicenseAuthorisationClient : ClientBase<ILicenseAuthorisation>, ILicenseAuthorisation
    {
        public LicenseAuthorisationClient(Binding binding, EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public string GenKey2(LicenseAuthorisationProperty objLicenseAuthorisationProperty)
        {
            return base.Channel.GenKey2(objLicenseAuthorisationProperty);
        }

        public IAsyncResult BeginGenKey2(LicenseAuthorisationProperty objLicenseAuthorisationProperty, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGenKey2(objLicenseAuthorisationProperty, callback, asyncState);
        }

        public string EndGenKey2(IAsyncResult result)
        {
            return base.Channel.EndGenKey2(result);
        }

        public string Registration(LicenseAuthorisationProperty objLicenseAuthorisationProperty)
        {
            return base.Channel.Registration(objLicenseAuthorisationProperty);
        }

        public IAsyncResult BeginRegistration(LicenseAuthorisationProperty objLicenseAuthorisationProperty, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginRegistration(objLicenseAuthorisationProperty, callback, asyncState);
        }

        public string EndRegistration(IAsyncResult result)
        {
            return base.Channel.EndRegistration(result);
        }

        public string ContinueCheckAuthorisation(LicenseAuthorisationProperty objLicenseAuthorisationProperty)
        {
            return base.Channel.ContinueCheckAuthorisation(objLicenseAuthorisationProperty);
        }

        public IAsyncResult BeginContinueCheckAuthorisation(LicenseAuthorisationProperty objLicenseAuthorisationProperty, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginContinueCheckAuthorisation(objLicenseAuthorisationProperty, callback, asyncState);
        }

        public string EndContinueCheckAuthorisation(IAsyncResult result)
        {
            return base.Channel.EndContinueCheckAuthorisation(result);
        }

        public bool ValidateExpiryDate(LicenseAuthorisationProperty objLicenseAuthorisationProperty)
        {
            return base.Channel.ValidateExpiryDate(objLicenseAuthorisationProperty);
        }

        public IAsyncResult BeginValidateExpiryDate(LicenseAuthorisationProperty objLicenseAuthorisationProperty, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginValidateExpiryDate(objLicenseAuthorisationProperty, callback, asyncState);
        }

        public bool EndValidateExpiryDate(IAsyncResult result)
        {
            return base.Channel.EndValidateExpiryDate(result);
        }

        public LicenseAuthorisationProperty GetRegistrationInformation(string CustomerId)
        {
            return base.Channel.GetRegistrationInformation(CustomerId);
        }

        public IAsyncResult BeginGetRegistrationInformation(string CustomerId, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetRegistrationInformation(CustomerId, callback, asyncState);
        }

        public LicenseAuthorisationProperty EndGetRegistrationInformation(IAsyncResult result)
        {
            return base.Channel.EndGetRegistrationInformation(result);
        }
    }
}
