// Stand-in for Xamarin.CommunityToolkit's XAML namespace and the namespaces the code imports without using.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.Behaviors")]
[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.UI.Views")]

// Internal placeholders: a using needs the namespace to exist; internal names cannot clash (CS0104) with the code's.
namespace Xamarin.CommunityToolkit.ObjectModel { static class NamespaceHolder { } }
namespace Xamarin.CommunityToolkit.Extensions { static class NamespaceHolder { } }
namespace Xamarin.CommunityToolkit.UI.Views.Options { static class NamespaceHolder { } }
