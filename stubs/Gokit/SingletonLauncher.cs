// Stand-in for Gokit (the game toolkit): plain helpers, not Gokit. The singleton that makes its object when there is none.
using UnityEngine;

namespace Gokit
{
    public static class SingletonLauncher<T> where T : MonoBehaviour
    {
        private static T s_instance;

        public static T Instance
        {
            get
            {
                if ((UnityEngine.Object)s_instance == null)
                {
                    s_instance = UnityEngine.Object.FindObjectOfType<T>();
                }
                if ((UnityEngine.Object)s_instance == null)
                {
                    s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return s_instance;
            }
        }
    }
}
