// Stand-in for the host application's side of the interop API: a plain in-memory host that lets
// the SDK's code run. Compiled as source into the tests and the example, never into the SDK.
namespace StandInHost
{
    using System;
    using EwAPI;

    /// <summary>
    /// The host's entry point for an add-in. It refuses every licence key: no application is
    /// handed out through it.
    /// </summary>
    public sealed class HostInteropFactory : EwInteropFactoryX
    {
        private readonly HostApi api = new HostApi();

        public EwApplicationX getEwApplication(string licenseKey, out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_INVALID_LICENSE;
            Console.WriteLine($"Host: licence key refused ({errorCode}).");
            return null;
        }

        public EwAPIX getEwAPI(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return this.api;
        }
    }

    public class HostApi : EwAPIX
    {
        public string loadUiCommonString(EwUiCommonResourceText text, out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return "Error during the initialization of the add-in: {0}";
        }
    }
}
