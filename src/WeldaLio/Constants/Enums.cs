namespace WeldaLio.Constants
{
    // Summary:
    //     Specifies the options to use with the proxy server.
    public enum ProxyType
    {
        // Summary:
        //     No proxy server.
        NoProxy = 0,
        //
        // Summary:
        //     Proxy server is configured with Internet Explorer.
        IeProxy = 1,
        //
        // Summary:
        //     Custom proxy server.
        Custom = 2,
    }

    // Summary:
    //     Specifies the dimension of time.
    public enum Dimension
    {
        // Summary:
        //     Minutes.
        Minutes = 0,
        //
        // Summary:
        //     Hours.
        Hours = 1,
        //
        // Summary:
        //     Days.
        Days = 2,
        //
        // Summary:
        //     Weeks.
        Weeks = 3,
        //
        // Summary:
        //     Months.
        Months = 4,
    }

    // Summary:
    //     Specifies the type of activation popups to show.
    public enum PopupType
    {
        // Summary:
        //     The popup that opens activation form for the trial license for direct sending to the server.
        TrialActivationDirectly,
        //
        // Summary:
        //     The popup that opens registration form for the trial license for direct sending to the server.
        TrialRegistrationDirectly,
        //
        // Summary:
        //     The popup that opens activation form for the trial license for a request by e-mail.
        TrialActivationByEmail,
        //
        // Summary:
        //     The popup that opens registration form for the trial license for a request by e-mail.
        TrialRegistrationByEmail,
        //
        // Summary:
        //     The popup that opens registration form for the retail license for direct sending to the
        //     server.
        RetailRegistrationDirectly,
        //
        // Summary:
        //     The popup that opens registration form for the retail license for a request by e-mail.
        RetailRegistrationByEmail,
        //
        // Summary:
        //     The popup that opens renewal form for the license for direct sending to the server.
        LicenseRenewalDirectly,
        //
        // Summary:
        //     The popup that opens renewal form for the license for a request by e-mail.
        LicenseRenewalByEmail,
        //
        // Summary:
        //     All types of popups for which created the form.
        All,
    }

    // Summary:
    //     Represents success or failure result of client add news subscription.
    public enum ClientSubscribeForNewsResponseCode
    {
        // Summary:
        //     Success.
        Ok = 0,
        //
        // Summary:
        //     Invalid data.
        WrongRequest = 1,
        //
        // Summary:
        //     Invalid e-mail address.
        WrongEmail = 2,
        //
        // Summary:
        //     Client already subscribed.
        AlreadySubscribed = 3,
        //
        // Summary:
        //     Server error.
        CannotSubscribe = 4,
    }

    // Summary:
    //     Represents success or failure result of license renewal on a client.
    public enum ClientRenewalResponseCode
    {
        // Summary:
        //     Success.
        Ok = 0,
        //
        // Summary:
        //     Invalid data.
        WrongRequest = 1,
        //
        // Summary:
        //     License is not available.
        LicenseIsNotAvailable = 2,
        //
        // Summary:
        //     Renewal is not available.
        RenewalIsNotAvailable = 3,
        //
        // Summary:
        //     License is blocked.
        LicenseIsBlocked = 4,
        //
        // Summary:
        //     Renewal is blocked.
        RenewalIsBlocked = 5,
        //
        // Summary:
        //     Renewal license on a client has different license mode.
        LicenseModeIsDifferent = 6,
        //
        // Summary:
        //     Renewal license on a client has different license type.
        LicenseTypeIsDifferent = 7,
        //
        // Summary:
        //     License for the project never expires.
        LicenseNeverExpires = 8,
        //
        // Summary:
        //     Technical support for the project never expires.
        SupportNeverExpires = 9,
        //
        // Summary:
        //     Renewal license for the project already used.
        RenewalWasUsed = 10,
        //
        // Summary:
        //     Project is blocked.
        ProjectIsBlocked = 11,
        //
        // Summary:
        //     Wrong renewal code.
        WrongRenewalCode = 12,
        //
        // Summary:
        //     Wrong license code.
        WrongLicenseCode = 13,
        //
        // Summary:
        //     Server error.
        CannotRenew = 14,
    }

    // Summary:
    //     Represents success or failure result of license validation on a client.
    public enum ClientLicenseValidationResponseCode
    {
        // Summary:
        //     Success.
        Ok = 0,
        //
        // Summary:
        //     Invalid data.
        WrongRequest = 1,
        //
        // Summary:
        //     Wrong license code.
        WrongLicenseCode = 2,
        //
        // Summary:
        //     License is blocked.
        LicenseIsBlocked = 3,
        //
        // Summary:
        //     Server error.
        CannotValidate = 4,
    }

}
