// Stand-in for Unity: namespaces that the scripts name in a using directive but take nothing from.
namespace UnityEngine.UIElements { internal static class Empty { } }
namespace UnityEngine.Rendering { internal static class Empty { } }
namespace UnityEngine.Animations { internal static class Empty { } }
