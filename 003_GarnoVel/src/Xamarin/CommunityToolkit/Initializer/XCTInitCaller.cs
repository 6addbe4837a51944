/*
 * Makes the Xamarin Community Toolkit's XCT.Init call available through an instance method.
 */
using Core;
using Xamarin.CommunityToolkit.Helpers;

namespace Xamarin.CommunityToolkit.Initializer
{
    internal sealed class XCTInitCaller
    {
        public void CallInit()
        {
            XCT.Init();
        }
    }
}
