// Stand-in for the Unity modules the scripts import: events, UI text, scene loading, event systems.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke() => calls.ForEach(call => call());
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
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
        internal static string active = "";

        /// <summary>The scene the game asked for during this frame; the host loads it after the frame.</summary>
        public static string requested { get; internal set; }

        public static void LoadScene(string sceneName) => requested = sceneName;

        public static Scene GetActiveScene() => new Scene { name = active };
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
