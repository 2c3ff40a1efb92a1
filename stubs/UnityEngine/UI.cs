// Stand-in for the Unity engine's UI and event system: texts, images, buttons and pointer
// events that the host delivers.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    /// <summary>A click runs onClick, which the scene wires as the inspector does, while interactable.</summary>
    public class Button : Behaviour, IPointerClickHandler
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable && isActiveAndEnabled)
            {
                onClick.Invoke();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    /// <summary>The host says whether the pointer is over a UI object.</summary>
    public class EventSystem
    {
        public static EventSystem current { get; set; } = new EventSystem();

        public bool pointerOverUI;

        public bool IsPointerOverGameObject(int pointerId) => pointerOverUI;
    }
}

namespace UnityEngine.SceneManagement
{
    public class AsyncOperation
    {
    }

    public struct Scene
    {
        public string name;
    }

    /// <summary>A load happens at the end of the frame; the host registers how each scene is built.</summary>
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.requestScene(sceneName);
            return new AsyncOperation();
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
