// Stand-in for DG.Tweening (DOTween): the game imports the namespace and uses nothing from it.
// A C# namespace exists only through a type, hence this empty internal one.
namespace DG.Tweening
{
    internal static class NamespacePlaceholder { }
}
