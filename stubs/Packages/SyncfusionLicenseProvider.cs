// Stand-in for the licence check of the Syncfusion.Licensing package, which NuGet does not serve
// here. It refuses every key: the app goes on as the unlicensed library lets it.
using System;

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        /// <summary>
        /// Checks the key; no key is valid for the stand-in.
        /// </summary>
        public static void RegisterLicense(string licenseKey)
        {
            Console.Error.WriteLine("Syncfusion licence: the key given is no valid licence; the controls run unlicensed.");
        }
    }
}
