// Stand-in for Firebase.Messaging: the game imports the namespace and uses nothing from it.
// A C# namespace exists only through a type, hence this empty internal one.
namespace Firebase.Messaging
{
    internal static class NamespacePlaceholder { }
}
