// Stand-in for the phone platform (Xamarin.Forms.Platform.Android, iOS or UWP), which cannot run
// here. Init does what a platform project's Forms.Init does for the shared code: it puts in place
// the device's services, a portrait phone screen and the system resources. It draws nothing.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    /// <summary>
    /// Starts Xamarin.Forms on the stand-in phone.
    /// </summary>
    public static class Forms
    {
        public static void Init()
        {
            Device.PlatformServices = new PhoneServices();
            Device.Info = new PhoneInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, PhoneResources>();
        }

        class PhoneServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;

            public string RuntimePlatform => Device.Android;

            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action)
            {
                // Runs the action at once on the calling thread, where the Android, iOS and UWP
                // platforms queue it to run later on the UI thread.
                action();
            }

            public Assembly[] GetAssemblies()
            {
                return AppDomain.CurrentDomain.GetAssemblies();
            }

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro:
                        return 10;
                    case NamedSize.Small:
                        return 14;
                    case NamedSize.Large:
                        return 22;
                    case NamedSize.Header:
                    case NamedSize.Title:
                        return 24;
                    default:
                        return 18;
                }
            }

            /// <summary>
            /// Hands the address to the phone's browser, mailer or dialer: here, standard output.
            /// </summary>
            public void OpenUriAction(Uri uri)
            {
                Console.WriteLine("open " + uri);
            }

            public Ticker CreateTicker() => throw new NotSupportedException();

            public string GetHash(string input) => throw new NotSupportedException();

            public string GetMD5Hash(string input) => throw new NotSupportedException();

            public Color GetNamedColor(string name) => throw new NotSupportedException();

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

            /// <summary>
            /// Throws, where the platforms schedule the callback to run every interval until it
            /// returns false.
            /// </summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

            public void QuitApplication() => throw new NotSupportedException();

            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
        }

        class PhoneInfo : DeviceInfo
        {
            public PhoneInfo()
            {
                CurrentOrientation = DeviceOrientation.Portrait;
            }

            public override Size PixelScreenSize => new Size(1080, 1920);

            public override Size ScaledScreenSize => new Size(360, 640);

            public override double ScalingFactor => 3;
        }

        class PhoneResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources()
            {
                // An empty dictionary, unlike the platforms, which fill it with the system text
                // styles.
                return new ResourceDictionary();
            }
        }
    }
}
