// Stand-in for OBTADOR.UtilRenderer: sets a render queue on renderers; nothing is rendered here, so it does nothing.
namespace OBTADOR
{
    public static class UtilRenderer
    {
        public static void ChangeRenderQ(UnityEngine.GameObject target, int renderQueue, bool includeChildren) { }
    }
}
