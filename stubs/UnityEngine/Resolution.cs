// Stand-in for UnityEngine.Resolution: a screen width in pixels (nothing reads its height or refresh rate).
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
    }
}
