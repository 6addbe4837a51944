// Stand-in for Microsoft.AppCenter.Analytics: the code imports the namespace and calls nothing in it.
namespace Microsoft.AppCenter.Analytics
{
    // Internal, so it cannot clash (CS0104) with GarnoVel.Helpers.Analytics or Core's Analytics members.
    static class NamespaceHolder { }
}
