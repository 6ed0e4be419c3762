// Stand-in for Prime31's P31RestKit library: the game's network files only import the namespace
// (`using P31RestKit;`) and call nothing in it. A namespace is seen from another assembly only when
// it holds a type, hence this one internal type.
namespace P31RestKit
{
	internal static class P31RestKitNamespace
	{
	}
}
