// Stand-in for the Microsoft.AppCenter packages (Analytics, Crashes, Push), which NuGet does not
// serve here. Start only tells that the services are started: nothing is sent anywhere.
using System;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>
        /// Starts the given services for the app secrets given.
        /// </summary>
        public static void Start(string appSecret, params Type[] services)
        {
            Console.WriteLine("AppCenter started: " + string.Join(", ", services.Select(service => service.Name)) + " (nothing is sent)");
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
    }
}

namespace Microsoft.AppCenter.Push
{
    public class Push
    {
    }
}
