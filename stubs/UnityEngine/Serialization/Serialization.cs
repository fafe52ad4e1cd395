// Stand-in for the UnityEngine.Serialization namespace: src only names it in a using (FormerlySerializedAs itself is not used), so it holds a placeholder.
namespace UnityEngine.Serialization
{
    internal static class SerializationPlaceholder
    {
    }
}
