// Stand-in for the Unity engine: the frame loop that the host calls, and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new();
        internal static List<Object> destroyQueue = new();
        static List<(Component owner, IEnumerator steps, float resumeAt)> routines = new();
        static List<(Collider2D, Collider2D)> contacts = new();

        // One frame: Start, Update, coroutines, bodies, overlap messages; then the destroyed
        // objects leave and a requested scene loads.
        public static void Frame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (script.isActiveAndEnabled && !script.started)
                {
                    Wake(script);
                    script.started = true;
                    Send(script, "Start");
                }
            }
            foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (script.isActiveAndEnabled)
                    Send(script, "Update");
            }
            // Due within a millisecond: float sums of frame times drift.
            foreach (var routine in routines.ToArray())
            {
                if (routine.resumeAt <= Time.time + 0.001f && routines.Remove(routine) && routine.owner != null && routine.owner.gameObject.activeInHierarchy)
                    StartRoutine(routine.owner, routine.steps);
            }
            // Bodies move by velocity straight through solid colliders, and only after Update; in
            // Unity the physics step runs before Update and stops a dynamic body at non-trigger
            // colliders.
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
            Overlaps();
            Input.keysDown.Clear();
            Input.mouseDown = false;
            foreach (GameObject gameObject in destroyQueue.OfType<GameObject>().ToArray())
            {
                gameObject.transform.parent = null;
                Remove(gameObject);
            }
            destroyQueue.Clear();
            if (SceneManager.requested != null)
                LoadScene();
        }

        // Takes a prefab out of the scene: it is only cloned, never run.
        public static GameObject Prefab(GameObject gameObject)
        {
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children)
                Prefab(child.gameObject);
            return gameObject;
        }

        internal static void AwakeAll()
        {
            foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
                Wake(script);
        }

        internal static void StartRoutine(Component owner, IEnumerator steps)
        {
            if (steps.MoveNext())
                routines.Add((owner, steps, steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time));
        }

        internal static IEnumerator After(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }

        internal static void Send(Component target, string methodName, object value = null)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                // A script's exception is rethrown out of Frame and up to the host, whereas Unity
                // logs it and carries on with the frame.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static void Wake(MonoBehaviour script)
        {
            if (!script.awoken)
            {
                script.awoken = true;
                Send(script, "Awake");
            }
        }

        // Axis-aligned boxes: a pair that begins to overlap sends both objects OnTriggerEnter2D
        // if either is a trigger, else OnCollisionEnter2D.
        static void Overlaps()
        {
            Collider2D[] boxes = Object.FindObjectsOfType<BoxCollider2D>().Where(b => b.enabled).ToArray();
            List<(Collider2D, Collider2D)> now = new();
            foreach (BoxCollider2D a in boxes)
            {
                foreach (BoxCollider2D b in boxes)
                {
                    Vector3 d = a.transform.position - b.transform.position;
                    // Any two enabled boxes get contact messages with no Rigidbody2D needed, while
                    // Unity sends them only when at least one of the pair has one. This stub also
                    // sends no Exit or Stay messages, which Unity does.
                    if (a.gameObject != b.gameObject && Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y)
                        now.Add((a, b));
                }
            }
            foreach (var (a, b) in now.Except(contacts))
            {
                if (a.isTrigger || b.isTrigger)
                    a.gameObject.SendMessage("OnTriggerEnter2D", b);
                else
                    a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
            }
            contacts = now;
        }

        static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children)
                Remove(child.gameObject);
        }

        static void LoadScene()
        {
            foreach (GameObject gameObject in objects.ToArray())
                Remove(gameObject);
            routines.Clear();
            contacts.Clear();
            SceneManager.activeSceneName = SceneManager.requested;
            SceneManager.requested = null;
            SceneManager.sceneBuilders[SceneManager.activeSceneName]();
            AwakeAll();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host registers a builder for each scene name.
        public static Dictionary<string, Action> sceneBuilders = new();
        public static string activeSceneName { get; internal set; }
        internal static string requested;

        // The old scene's objects are destroyed and the new one is built at the end of the frame.
        public static void LoadSceneAsync(string sceneName) => requested = sceneName;
    }
}
