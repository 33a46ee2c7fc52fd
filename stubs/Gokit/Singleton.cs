// Stand-in for Gokit (the game toolkit): plain helpers, not Gokit. The scene-object singleton base class.
using UnityEngine;

namespace Gokit
{
    // The live object of T, found once and cached until it is destroyed. Declares no messages: subclasses declare their own.
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T s_instance;

        public static T Instance
        {
            get
            {
                if ((UnityEngine.Object)s_instance == null)
                {
                    s_instance = FindObjectOfType<T>();
                }
                return s_instance;
            }
        }
    }
}
