// A plain stand-in for the Unity engine: time, input, 2D physics, scenes and the player loop that the host runs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float fixedDeltaTime => 0.02f;

        internal static void Advance(int steps) => time += steps * fixedDeltaTime;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttonsDown = new HashSet<string>();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);

        // The host's side: an axis keeps its value until set again; a pressed button is down for the next frame only.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void PressButton(string buttonName) => buttonsDown.Add(buttonName);

        internal static void ReleaseButtons() => buttonsDown.Clear();
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> overlapping = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Object.FindObjectsOfType<Collider2D>()
                .Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Vector2.Distance(point, c.transform.position) <= radius + c.radius)
                .ToArray();

        // Sends OnTriggerEnter2D to both objects of each pair of colliders that began to overlap since the last step.
        internal static void SendTriggers()
        {
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                    if (Vector2.Distance(colliders[i].transform.position, colliders[j].transform.position) < colliders[i].radius + colliders[j].radius)
                        now.Add((colliders[i], colliders[j]));
            foreach (var (a, b) in now.Except(overlapping))
            {
                a.gameObject.SendMessage("OnTriggerEnter2D", b);
                b.gameObject.SendMessage("OnTriggerEnter2D", a);
            }
            overlapping = now;
        }
    }

    // The player loop: the host calls Step once a frame, and it runs the frame in Unity's order. A frame runs the
    // fixed steps of 0.02 s that fell due in it: the host's frames are one step long, but a frame can hold none or several.
    public static class PlayerLoop
    {
        public static void Step(int fixedSteps = 1)
        {
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            for (int i = 0; i < fixedSteps; i++)
            {
                foreach (GameObject gameObject in GameObject.live.ToArray())
                    gameObject.SendMessage("FixedUpdate");
                Physics2D.SendTriggers();
            }
            foreach (GameObject gameObject in GameObject.live.ToArray())
                gameObject.SendMessage("Update");
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
                behaviour.ResumeCoroutines();
            foreach (GameObject gameObject in GameObject.live.ToArray())
                gameObject.SendMessage("OnGUI");
            Time.Advance(fixedSteps);
            Input.ReleaseButtons();
            SceneManager.LoadPending();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // The editor's drawing: the stand-in draws nothing.
    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class Application
    {
        // Set by Quit; the host ends the game when it is set.
        public static bool isQuitting;

        public static void Quit() => isQuitting = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The host's build settings: what makes the scene of each build index.
        public static readonly Dictionary<int, Action> buildSettings = new Dictionary<int, Action>();
        static Scene active;
        static int? pending;

        public static Scene GetActiveScene() => active;

        // As in Unity, the scene changes at the end of the step.
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        internal static void LoadPending()
        {
            if (pending == null)
                return;
            GameObject.live.RemoveAll(g => !g.kept);
            active.buildIndex = pending.Value;
            pending = null;
            buildSettings[active.buildIndex]();
        }
    }
}
