// Stand-in for DOTween (the tween kit): a small tween runner, not DOTween. The ease types and their curves.
namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad
    }

    internal static class EaseCurves
    {
        // Maps a normalized time t (0..1) to the eased progress (0 at t=0, 1 at t=1); OutQuad is the
        // one ease the settings name.
        public static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            return 1f - (1f - t) * (1f - t);
        }
    }
}
