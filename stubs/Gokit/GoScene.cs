// Stand-in for Gokit (the game toolkit): plain helpers, not Gokit. The scene switcher: scenes are the builders the game registers.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Gokit
{
    public class GoScene : MonoBehaviour
    {
        private readonly Dictionary<string, Action> m_builds = new Dictionary<string, Action>();

        public void Register(Enum scene, Action build)
        {
            m_builds[scene.ToString()] = build;
        }

        public void gotoScene(Enum scene)
        {
            string name = scene.ToString();
            Action build;
            if (!m_builds.TryGetValue(name, out build))
            {
                Debug.LogError("GoScene: scene " + name + " is not registered");
                return;
            }
            Engine.LoadScene(name, build);
        }

        // Builds the scene beside the current one (or in its place when unloadOthers) and answers whether it has code here.
        public IEnumerator AddScene(Enum scene, Action<bool> callback, bool unloadOthers)
        {
            string name = scene.ToString();
            Action build;
            if (!m_builds.TryGetValue(name, out build))
            {
                Debug.LogWarning("scene " + name + " has no code here");
                if (callback != null)
                {
                    callback(false);
                }
                yield break;
            }
            if (unloadOthers)
            {
                Engine.LoadScene(name, build);
            }
            else if (build != null)
            {
                build();
            }
            if (callback != null)
            {
                callback(true);
            }
        }
    }
}
