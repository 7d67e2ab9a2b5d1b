// Stand-in for part of the Unity engine (time, input, screen, application, logging, layers,
// coroutine yields, scene loading), not Unity: our own small bodies behind Unity's names.
using System;
using System.Collections.Generic;
using System.IO;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Escape, Space, Return, Delete, LeftArrow, RightArrow, UpArrow, DownArrow
    }

    public static class Input
    {
        public static Vector3 mousePosition => HostInput.MousePosition;

        /// <summary>
        /// Only "Mouse ScrollWheel" is an axis here.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? HostInput.frameScroll : 0f;

        public static bool GetKey(KeyCode key) => HostInput.KeyHeld(key);

        public static bool GetKeyDown(KeyCode key) => HostInput.downKeys.Contains(key);

        public static bool GetMouseButton(int button) => HostInput.ButtonHeld(button);

        public static bool GetMouseButtonDown(int button) => HostInput.downButtons.Contains(button);
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 until SetResolution or the host changes it; Unity reports the real
        /// window size.
        /// </summary>
        public static int width { get; internal set; } = 1920;

        public static int height { get; internal set; } = 1080;

        /// <summary>
        /// Empty unless the host fills it, whereas Unity lists the resolutions the display
        /// supports.
        /// </summary>
        public static Resolution[] resolutions { get; internal set; } = new Resolution[0];

        public static Resolution currentResolution { get; internal set; }

        public static bool fullScreen { get; set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            currentResolution = new Resolution { width = width, height = height };
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Always false in this stub; Unity gives true when the game runs inside the editor.
        /// </summary>
        public static bool isEditor => false;

        /// <summary>
        /// PERSISTENT_DATA_PATH, else a folder under the user's local application data; made if missing.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DecoratingGame");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    /// <summary>
    /// Each call writes one line to Console.Out, with a Warning:, Error: or Exception: prefix,
    /// instead of Unity's log and console window.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public struct LayerMask
    {
        private int mask;

        public static implicit operator int(LayerMask layerMask) => layerMask.mask;

        public static implicit operator LayerMask(int intVal) => new LayerMask { mask = intVal };

        public static int NameToLayer(string layerName) => Array.IndexOf(World.layers, layerName);

        public static int GetMask(params string[] layerNames)
        {
            int result = 0;
            foreach (string layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer >= 0)
                {
                    result |= 1 << layer;
                }
            }
            return result;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal object waitingOn;
        internal int yieldFrame;
        internal bool yieldedAtEndOfFrame;
        internal float resumeTime;
        internal bool done;
        internal bool stopped;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal int steps;

        public float progress { get; internal set; }

        public bool isDone { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) => World.LoadSceneAsync(sceneName);

        public static Scene GetActiveScene() => new Scene { name = World.activeScene };
    }
}
