// Stand-in for Gokit (the game toolkit): plain helpers, not Gokit. The one-call message box (no answer wanted).
namespace Gokit
{
    public static class GoMessageBox
    {
        public enum ButtonType
        {
            OK,
            OKCancel
        }

        public static void Show(ButtonType type, string text)
        {
            GoKit.GoMessageBoxNGUI.ButtonType boxType = type == ButtonType.OKCancel
                ? GoKit.GoMessageBoxNGUI.ButtonType.OKCancel
                : GoKit.GoMessageBoxNGUI.ButtonType.OK;
            SingletonLauncher<GoKit.GoMessageBoxNGUI>.Instance.Open(boxType, text, null);
        }
    }
}
