/// <summary>
/// The effects of the UI.
/// </summary>
public class FXManagerUI : FxManager
{
    public static FXManagerUI Instance { get { return Gokit.Singleton<FXManagerUI>.Instance; } }
}
