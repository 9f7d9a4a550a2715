/// <summary>
/// Gives the fixed file names of the registration, validation and service-list stores.
/// </summary>
internal static class StoreFileNames
{
    public static string GetRegistrationFileName()
    {
        return "registration.dat";
    }

    public static string GetValidationFileName()
    {
        return "validation.dat";
    }

    public static string GetServicesFileName()
    {
        return "services.dat";
    }
}
