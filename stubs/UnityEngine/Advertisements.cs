// Stand-in for UnityEngine (the engine): a plain engine, not Unity. UnityEngine.Advertisements: the ad result enum.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Finished
    }
}
