// Stand-in for UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems and
// UnityEngine.SceneManagement: components keep their values (nothing is drawn), UnityEvent keeps
// runtime listeners and the persistent calls a scene wires, and LoadScene goes through Engine.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public Material material { get; set; }
    }

    public class Image : Graphic { }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);

        public void SetNativeSize()
        {
            // Copies the texture size as it is, unlike Unity, which multiplies it by uvRect's
            // width and height and also sets anchorMax to anchorMin.
            if (texture != null) ((RectTransform)transform).sizeDelta = new Vector2(texture.width, texture.height);
        }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class ScrollRect : MonoBehaviour
    {
        float h, v = 1f;
        public float horizontalNormalizedPosition { get => h; set => h = Mathf.Clamp01(value); }
        public float verticalNormalizedPosition { get => v; set => v = Mathf.Clamp01(value); }
        public Vector2 normalizedPosition
        {
            get => new Vector2(h, v);
            set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal List<(Object target, string method, object[] args)> persistent = new List<(Object, string, object[])>();

        /// <summary>Scene wiring, as a scene's inspector stores it; copied by Instantiate.</summary>
        public void AddPersistentListener(Object target, string method, params object[] args) => persistent.Add((target, method, args));

        internal UnityEventBase Copy(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            copy.persistent = persistent.Select(p => ((Object)Engine.MapValue(p.target, map), p.method,
                p.args.Select(a => Engine.MapValue(a, map)).ToArray())).ToList();
            return copy;
        }

        protected void InvokePersistent()
        {
            foreach (var p in persistent.ToList())
            {
                if (p.target == null) continue;
                var m = Engine.FindMethod(p.target.GetType(), p.method, p.args.Length);
                if (m == null) Debug.LogError($"{p.target.name} has no method {p.method}");
                else Engine.Guard(() => m.Invoke(p.target, p.args.Length == 0 ? null : p.args));
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        /// <summary>Removes the runtime listeners; the persistent calls stay, as in Unity.</summary>
        public void RemoveAllListeners() => listeners.Clear();

        /// <summary>Runs over a snapshot, so listeners may add or remove listeners.</summary>
        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction call in listeners.ToList()) Engine.Guard(() => call());
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public GameObject pointerDrag { get; set; }
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame; an unknown name logs an error.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
