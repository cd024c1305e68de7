// Engine stand-in: Application (platform, quitting, scene loading by name) and Screen.
namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor
        {
            get { return false; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>Set by the host; PlayerPrefs keep their file here.</summary>
        public static string persistentDataPath
        {
            get { return Engine.PersistentDataPath; }
        }

        /// <summary>Unloads the scene's objects not kept by DontDestroyOnLoad and builds the named scene on a later frame.</summary>
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return Engine.LoadSceneAsync(levelName);
        }

        public static void Quit()
        {
            Engine.RequestQuit();
        }
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }

        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }
}
