/*
 * Builds the dependency container used by Xam.Forms.Labs and installs it as the global resolver.
 */
using Core.Droid;
using Core.Droid.Helpers;
using Core.Renderers;
using Xam.Forms.Labs;
using Xam.Forms.Labs.Services;
using AApp = Android.App.Application;
using Plat = Xamarin.Essentials.Platform;
using Xap = Xamarin.Forms.Application;

namespace Core.Droid.Helpers
{
    public static class AppHelper
    {
        public static void Close()
        {
            return;
        }

        public static void SetIoc()
        {
            var resolverContainer = new SimpleContainer();

            // IDisplay is resolved through the container from the registered IDevice, and the
            // container registers itself so consumers can resolve IDependencyContainer.
            resolverContainer.Register<IDevice>(t => AndroidDevice.CurrentDevice)
                             .Register<IDisplay>(t => t.Resolve<IDevice>().Display)
                             .Register<IDependencyContainer>(t => resolverContainer);

            Resolver.SetResolver(resolverContainer.GetResolver());
        }
    }
}
