// Stand-in for Unity's UnityEngine.Networking namespace (engine not available here): the scripts only name it
// in a using directive, so it holds nothing callable.
namespace UnityEngine.Networking
{
    internal static class NamespaceMarker { }
}
