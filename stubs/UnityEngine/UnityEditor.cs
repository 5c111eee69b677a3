// Stand-in for the UnityEditor namespace: src imports it and uses nothing from it.
namespace UnityEditor { internal sealed class __NamespaceAnchor { } }
