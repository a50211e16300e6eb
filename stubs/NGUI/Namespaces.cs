// Stand-in for NGUI's AnimationOrTween namespace, which AgentHuman.cs imports and takes nothing from: one
// internal marker, so that the using resolves.
namespace AnimationOrTween
{
	internal static class NamespaceMarker { }
}
