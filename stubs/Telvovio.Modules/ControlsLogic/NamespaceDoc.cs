// Stand-in for the module ControlsLogic, client side: the namespace that the client's using lines name (no member of it is called).
namespace Telvovio.ControlsLogic.Client
{
	/// <summary>Klientská část ovládacích prvků.</summary>
	internal static class NamespaceDoc
	{
	}
}
