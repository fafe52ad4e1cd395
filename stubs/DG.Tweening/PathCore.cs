// Stand-in for DOTween's DG.Tweening.Plugins.Core.PathCore namespace: src only names it in a using, so it holds a placeholder.
namespace DG.Tweening.Plugins.Core.PathCore
{
    internal static class PathCorePlaceholder
    {
    }
}
