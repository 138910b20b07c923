// Stand-ins for small add-ons (not the real libraries): the simple shadow renderer's component
// (draws nothing), and namespaces that the scripts only import. A namespace reaches the game's
// assembly only through a type, so each holds an empty internal marker class.
using UnityEngine;

public class FS_ShadowSimple : MonoBehaviour
{
	public float girth;
}

namespace Facebook { internal static class NamespaceMarker { } }
namespace Facebook.MiniJSON { internal static class NamespaceMarker { } }
namespace CodeStage.AdvancedFPSCounter { internal static class NamespaceMarker { } }
namespace NorroTix { internal static class NamespaceMarker { } }
