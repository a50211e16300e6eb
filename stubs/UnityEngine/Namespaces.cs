// Stand-in for the namespaces src imports and takes nothing from (UnityEngine.UI and
// UnityStandardAssets.ImageEffects, in DialogGame.cs): one internal marker each, so that the using resolves.
namespace UnityEngine.UI
{
	internal static class NamespaceMarker { }
}

namespace UnityStandardAssets.ImageEffects
{
	internal static class NamespaceMarker { }
}
