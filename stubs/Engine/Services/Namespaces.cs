// Stand-in for libraries the game only names in `using` lines (MiniJSON, GameDataEditor, Firebase.Messaging,
// UnityEngine.UI, UnityEngine.Events, UnityEngine.Purchasing): each namespace holds one internal marker type,
// since a namespace with no type does not reach another assembly.
namespace MiniJSON { internal static class NamespaceMarker { } }
namespace GameDataEditor { internal static class NamespaceMarker { } }
namespace Firebase.Messaging { internal static class NamespaceMarker { } }
namespace UnityEngine.UI { internal static class NamespaceMarker { } }
namespace UnityEngine.Events { internal static class NamespaceMarker { } }
namespace UnityEngine.Purchasing { internal static class NamespaceMarker { } }
