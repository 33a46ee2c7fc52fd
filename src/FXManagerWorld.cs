/// <summary>
/// The effects of the reel window.
/// </summary>
public class FXManagerWorld : FxManager
{
    public static FXManagerWorld Instance { get { return Gokit.Singleton<FXManagerWorld>.Instance; } }
}
