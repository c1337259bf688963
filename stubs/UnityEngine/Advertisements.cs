// Stand-in for Unity: the UnityEngine.Advertisements namespace, which a script imports but whose members it never uses. Not Unity's code.
namespace UnityEngine.Advertisements
{
    internal static class NamespaceMarker { }
}
