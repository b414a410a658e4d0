// Stand-in for two libraries that src/ only names in `using` lines and never calls:
// TinyJson (a JSON helper) and UnityEngine.UI.Extensions (the Unity UI Extensions package).
// A namespace only exists for the compiler if something is declared in it, so each gets one
// internal placeholder type that nothing uses.

namespace TinyJson
{
    // Placeholder so `using TinyJson;` compiles; src/ uses nothing from this namespace.
    internal static class TinyJsonPlaceholder
    {
    }
}

namespace UnityEngine.UI.Extensions
{
    // Placeholder so `using UnityEngine.UI.Extensions;` compiles; src/ uses nothing from this namespace.
    internal static class UIExtensionsPlaceholder
    {
    }
}
