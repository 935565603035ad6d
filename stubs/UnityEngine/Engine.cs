// A plain stand-in for the Unity engine, not Unity: the frame loop, plain box physics, time, input, coroutines,
// saved settings and scene loading, as the scripts rely on them. The host runs Engine.Frame() and presses keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        const float Step = 1 / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static int frame;
        static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void Frame()
        {
            frame++;
            // A fixed 1/60 second scaled by timeScale, where Unity measures the real frame time;
            // timeScale 0 gives 0.
            Time.deltaTime = Step * Time.timeScale;
            // Scripts added or copied during a frame wake at the start of the next one, whereas
            // Unity calls Awake at once in AddComponent and Instantiate on an active object.
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awake))
            {
                behaviour.awake = true;
                behaviour.Call("Awake");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.awake && !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            Physics();
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
                behaviour.Call("Update");
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                foreach (Coroutine routine in behaviour.routines.ToArray())
                    if (routine.frame < frame && !routine.done && (routine.wait -= Time.deltaTime) <= 0)
                        routine.Next();
                behaviour.routines.RemoveAll(routine => routine.done);
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
                behaviour.Call("LateUpdate");
            doomed.ForEach(Remove);
            doomed.Clear();
            Input.down.Clear();
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());

        internal static void Remove(GameObject obj)
        {
            foreach (Transform child in obj.transform.children)
                Remove(child.gameObject);
            obj.SetActive(false);
            obj.dead = true;
            objects.Remove(obj);
        }

        // Bodies fall and move by their velocity; a body coming down onto a solid box is set on its top.
        // Triggers tell both objects when they begin to overlap; solid boxes tell them while they touch and when they part.
        static void Physics()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.velocity.y -= 9.81f * dt;
                body.transform.position += body.velocity * dt;
            }
            Collider[] colliders = Object.FindObjectsOfType<Collider>();
            HashSet<(Collider, Collider)> nowOverlapping = new HashSet<(Collider, Collider)>(), nowTouching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Triggers meet here with no Rigidbody on either side and only OnTriggerEnter
                    // is sent; Unity needs a Rigidbody on one of them and also sends Stay and
                    // Exit.
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (Overlap(a, b, 0) && nowOverlapping.Add((a, b)) && !overlapping.Contains((a, b)))
                        {
                            a.gameObject.SendMessage("OnTriggerEnter", b);
                            b.gameObject.SendMessage("OnTriggerEnter", a);
                        }
                    }
                    else if (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null)
                    {
                        Land(a, b, dt);
                        Land(b, a, dt);
                        if (Overlap(a, b, 0.01f))
                            nowTouching.Add((a, b));
                    }
                }
            // No OnCollisionEnter is sent, unlike Unity; a touch is first reported as Stay.
            foreach ((Collider a, Collider b) in touching.Except(nowTouching))
                Collide(a, b, "OnCollisionExit");
            foreach ((Collider a, Collider b) in nowTouching)
                Collide(a, b, "OnCollisionStay");
            overlapping = nowOverlapping;
            touching = nowTouching;
        }

        static Vector3 Size(Collider collider) => collider.size.magnitude > 0 ? collider.size : collider.transform.localScale;

        /// <summary>
        /// Boxes stay lined up with the world axes whatever the rotation, unlike Unity's box
        /// colliders.
        /// </summary>
        static bool Overlap(Collider a, Collider b, float margin)
        {
            Vector3 apart = a.transform.position - b.transform.position, reach = (Size(a) + Size(b)) * 0.5f;
            return Math.Abs(apart.x) < reach.x + margin && Math.Abs(apart.y) < reach.y + margin && Math.Abs(apart.z) < reach.z + margin;
        }

        static void Land(Collider a, Collider b, float dt)
        {
            Rigidbody body = a.GetComponent<Rigidbody>();
            if (body == null || body.velocity.y > 0 || !Overlap(a, b, 0))
                return;
            float sunk = b.transform.position.y + Size(b).y / 2 - (a.transform.position.y - Size(a).y / 2);
            if (sunk > 0.001f - body.velocity.y * dt)
                return;
            a.transform.position += new Vector3(0, sunk, 0);
            body.velocity.y = 0;
        }

        static void Collide(Collider a, Collider b, string message)
        {
            a.gameObject.SendMessage(message, new Collision { gameObject = b.gameObject });
            b.gameObject.SendMessage(message, new Collision { gameObject = a.gameObject });
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { A, D, Space }

    // A key is down for the one frame after the host presses it.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static void Press(KeyCode key) => down.Add(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && down.Contains(KeyCode.Space);
    }

    // Kept while the process runs.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal int frame;
        internal float wait;
        internal bool done;

        internal void Next()
        {
            if (!routine.MoveNext())
                done = true;
            else
                wait = routine.Current is WaitForSeconds pause ? pause.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host registers the builder of each scene under its name.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void LoadScene(string sceneName)
        {
            // Loads at once, where Unity finishes the load in the next frame.
            Engine.objects.ToList().ForEach(Engine.Remove);
            scenes[sceneName]();
        }
    }
}
