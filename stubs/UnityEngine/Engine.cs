// Plain stand-in for the engine's player loop: loading a scene (Awake on every component, then
// Start on each, in scene order) and running frames that advance time.
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    public static class Engine
    {
        public static void Load(params GameObject[] roots)
        {
            var all = new List<Component>();
            foreach (GameObject root in roots)
            {
                Collect(root.transform, all);
            }
            Call(all, "Awake");
            Call(all, "Start");
        }

        static void Collect(Transform transform, List<Component> all)
        {
            all.AddRange(transform.gameObject.components);
            foreach (Transform child in transform.children.ToArray())
            {
                Collect(child, all);
            }
        }

        static void Call(List<Component> components, string method)
        {
            foreach (Component component in components)
            {
                component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            }
        }

        // Runs frames until no tween is playing.
        public static void RunFrames()
        {
            while (DOTween.IsPlaying)
            {
                DOTween.Tick(1f / 60f);
            }
        }
    }
}
