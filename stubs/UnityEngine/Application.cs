// Stand-in for UnityEngine (the engine): a plain engine, not Unity. Application: version and data paths.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string m_persistentDataPath;
        private static bool m_created;

        public static bool isPlaying { get { return true; } }
        public static string version { get { return "1.0"; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        /// <summary>
        /// Unlike Unity's read-only property, this one can be set; it comes from SLOT_DATA_PATH or
        /// local app data, and its folder is made on the first read after each set.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (m_persistentDataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("SLOT_DATA_PATH");
                    m_persistentDataPath = !string.IsNullOrEmpty(env)
                        ? env
                        : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "slotmachine");
                }
                if (!m_created)
                {
                    Directory.CreateDirectory(m_persistentDataPath);
                    m_created = true;
                }
                return m_persistentDataPath;
            }
            set
            {
                m_persistentDataPath = value;
                m_created = false;
            }
        }
    }
}
