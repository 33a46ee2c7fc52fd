// Stand-in for Gokit (the game toolkit): plain helpers, not Gokit. The one-call message box (no answer wanted).
namespace Gokit
{
    public static class GoMessageBox
    {
        public enum ButtonType
        {
            OK
        }

        public static void Show(ButtonType type, string text)
        {
            SingletonLauncher<GoKit.GoMessageBoxNGUI>.Instance.Open(GoKit.GoMessageBoxNGUI.ButtonType.OK, text, null);
        }
    }
}
