using System;
using System.ServiceModel;

namespace LicenseAuthorisation
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "LicenseAuthorisation.ILicenseAuthorisation")]
    public interface ILicenseAuthorisation
    {
        [OperationContract(Action = "http://tempuri.org/ILicenseAuthorisation/GenKey2", ReplyAction = "http://tempuri.org/ILicenseAuthorisation/GenKey2Response")]
        string GenKey2(LicenseAuthorisationProperty objLicenseAuthorisationProperty);

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ILicenseAuthorisation/GenKey2", ReplyAction = "http://tempuri.org/ILicenseAuthorisation/GenKey2Response")]
        IAsyncResult BeginGenKey2(LicenseAuthorisationProperty objLicenseAuthorisationProperty, AsyncCallback callback, object asyncState);

        string EndGenKey2(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/ILicenseAuthorisation/Registration", ReplyAction = "http://tempuri.org/ILicenseAuthorisation/RegistrationResponse")]
        string Registration(LicenseAuthorisationProperty objLicenseAuthorisationProperty);

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ILicenseAuthorisation/Registration", ReplyAction = "http://tempuri.org/ILicenseAuthorisation/RegistrationResponse")]
        IAsyncResult BeginRegistration(LicenseAuthorisationProperty objLicenseAuthorisationProperty, AsyncCallback callback, object asyncState);

        string EndRegistration(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/ILicenseAuthorisation/ContinueCheckAuthorisation", ReplyAction = "http://tempuri.org/ILicenseAuthorisation/ContinueCheckAuthorisationResponse")]
        string ContinueCheckAuthorisation(LicenseAuthorisationProperty objLicenseAuthorisationProperty);

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ILicenseAuthorisation/ContinueCheckAuthorisation", ReplyAction = "http://tempuri.org/ILicenseAuthorisation/ContinueCheckAuthorisationResponse")]
        IAsyncResult BeginContinueCheckAuthorisation(LicenseAuthorisationProperty objLicenseAuthorisationProperty, AsyncCallback callback, object asyncState);

        string EndContinueCheckAuthorisation(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/ILicenseAuthorisation/ValidateExpiryDate", ReplyAction = "http://tempuri.org/ILicenseAuthorisation/ValidateExpiryDateResponse")]
        bool ValidateExpiryDate(LicenseAuthorisationProperty objLicenseAuthorisationProperty);

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ILicenseAuthorisation/ValidateExpiryDate", ReplyAction = "http://tempuri.org/ILicenseAuthorisation/ValidateExpiryDateResponse")]
        IAsyncResult BeginValidateExpiryDate(LicenseAuthorisationProperty objLicenseAuthorisationProperty, AsyncCallback callback, object asyncState);

        bool EndValidateExpiryDate(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/ILicenseAuthorisation/GetRegistrationInformation", ReplyAction = "http://tempuri.org/ILicenseAuthorisation/GetRegistrationInformationResponse")]
        LicenseAuthorisationProperty GetRegistrationInformation(string CustomerId);

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ILicenseAuthorisation/GetRegistrationInformation", ReplyAction = "http://tempuri.org/ILicenseAuthorisation/GetRegistrationInformationResponse")]
        IAsyncResult BeginGetRegistrationInformation(string CustomerId, AsyncCallback callback, object asyncState);

        LicenseAuthorisationProperty EndGetRegistrationInformation(IAsyncResult result);
    }
}
