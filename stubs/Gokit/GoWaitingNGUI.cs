// Stand-in for Gokit (the game toolkit): plain helpers, not Gokit. The loading mark.
using UnityEngine;

namespace GoKit
{
    public static class GoWaitingNGUI
    {
        private static bool s_loading;

        static GoWaitingNGUI()
        {
            Engine.OnReset += EndLoading;
        }

        public static bool IsLoading
        {
            get { return s_loading; }
        }

        public static void BeginLoading()
        {
            s_loading = true;
        }

        public static void EndLoading()
        {
            s_loading = false;
        }
    }
}
