// Stand-in for the Unity engine's UI, events and scenes: UI objects cover their position ± half their scale, in screen units.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);

        internal bool Covers(Vector3 point)
        {
            return enabled && Mathf.Abs(point.x - transform.position.x) * 2 <= Mathf.Abs(transform.localScale.x)
                && Mathf.Abs(point.y - transform.position.y) * 2 <= Mathf.Abs(transform.localScale.y);
        }
    }

    public class Button : Behaviour
    {
        /// <summary>
        /// A plain Action here; in Unity, onClick is a UnityEvent whose listeners are added with
        /// AddListener.
        /// </summary>
        public Action onClick;
    }

    public class GraphicRaycaster : Behaviour
    {
        public void Raycast(EventSystems.PointerEventData eventData, List<EventSystems.RaycastResult> resultAppendList)
        {
            foreach (Image image in Engine.Find<Image>())
            {
                // Every enabled Image under the point is added in scene order; Unity sorts the
                // hits by depth.
                if (image.Covers(eventData.position))
                {
                    resultAppendList.Add(new EventSystems.RaycastResult { gameObject = image.gameObject });
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }

    public class PointerEventData
    {
        public Vector3 position;

        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine("Scene: " + sceneName);
            Engine.nextScene = sceneName;
        }
    }
}
