// Namespaces that the app and the Android code import but use nothing from: each holds one internal marker type.
namespace Core.ApiModels { class NamespaceMarker { } }
namespace Core.Controls { class NamespaceMarker { } }
namespace Core.CustomAttributes { class NamespaceMarker { } }
namespace Core.Domain { class NamespaceMarker { } }
namespace Core.Enumerations { class NamespaceMarker { } }
namespace Core.Enums { class NamespaceMarker { } }
namespace Core.Events { class NamespaceMarker { } }
namespace Core.Extensions { class NamespaceMarker { } }
namespace Core.Messages { class NamespaceMarker { } }
namespace Core.Renderers { class NamespaceMarker { } }
namespace Core.Services.Connectivity { class NamespaceMarker { } }
namespace Core.Style { class NamespaceMarker { } }
