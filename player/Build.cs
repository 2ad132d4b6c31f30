/*
 * Builds Unity scenes in code: objects, UI components, private serialized fields and button
 * wiring, so each scene builder can lay out the hierarchy a scene file would hold. Obj underlies
 * every other factory: Label, Picture, Panel and Button first make a positioned object with it and
 * then add one or two components. Set fills fields by name through reflection and returns its
 * target, so scene code chains calls such as h.Set("_a", x).Set("_b", y). Tween and Box are
 * extensions that add components already configured.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    /// <summary>What a scene file holds in Unity: objects, components, serialized fields and wiring.</summary>
    public static class Build
    {
        /// <summary>An object under parent (or at the root) at a local position.</summary>
        public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
        {
            var g = new GameObject(name);
            // SetParent with false keeps the local values, so the position set next is relative to
            // the parent; a child at x = -450 under the header sits 450 px left of the header.
            if (parent != null) g.transform.SetParent(parent.transform, false);
            g.transform.localPosition = new Vector3(x, y, 0);
            // The object is deactivated only after it is parented, and an inactive object also
            // hides every child built under it later.
            if (!active) g.SetActive(false);
            return g;
        }

        /// <summary>A screen-space canvas: its children's world positions are screen pixels.</summary>
        public static GameObject Canvas(string name = "Canvas") => Obj(name, null, Screen.width / 2, Screen.height / 2);

        /// <summary>
        /// An extension wrapper over AddComponent, so a new component can be taken straight off the
        /// result of Obj.
        /// </summary>
        public static T Add<T>(this GameObject g) where T : Component => g.AddComponent<T>();

        /// <summary>Sets a field or property by name (private and inherited too); arrays and lists convert.</summary>
        public static T Set<T>(this T target, string member, object value)
        {
            // Walks from the runtime type up through each base type, so a private field declared
            // in a base class is found; GetField on a derived type does not return a base class's
            // private members.
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                // DeclaredOnly limits each lookup to one level of the hierarchy, so the most
                // derived declaration wins; at each level a field is checked before a property.
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(member, all);
                if (f != null) { f.SetValue(target, Convert(value, f.FieldType)); return target; }
                PropertyInfo p = t.GetProperty(member, all);
                if (p != null) { p.SetValue(target, Convert(value, p.PropertyType)); return target; }
            }
            // Reached only when no level declares the name, so a misspelled field name stops the
            // scene build here instead of being ignored.
            throw new MissingMemberException(target.GetType().Name, member);
        }

        static object Convert(object value, Type type)
        {
            // Returns the value unchanged when it is null, already fits the member type, is not a
            // sequence, or is a string; only a sequence of another shape, such as the result of a
            // LINQ Select, is copied.
            if (value == null || type.IsInstanceOfType(value) || !(value is IEnumerable items) || value is string) return value;
            // Single throws unless the target type is an array or has exactly one generic
            // argument, so a sequence can only be turned into an array or a list such as
            // List<Texture2D>.
            Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments().Single();
            // Enumerating here runs any deferred query; for FinishBackgrounds.Select(Tex) this is
            // the point at which the textures are created.
            object[] list = items.Cast<object>().ToArray();
            if (type.IsArray)
            {
                Array a = Array.CreateInstance(element, list.Length);
                // Array.SetValue throws if an item does not fit the element type.
                for (int i = 0; i < list.Length; i++) a.SetValue(list[i], i);
                return a;
            }
            // The list type needs a parameterless constructor and must implement the non-generic
            // IList that Add is called through.
            var l = (IList)Activator.CreateInstance(type);
            foreach (object o in list) l.Add(o);
            return l;
        }

        /// <summary>
        /// A blank 100 x 100 texture; only its name tells one image apart from another.
        /// </summary>
        public static Texture2D Tex(string name) => new Texture2D(100, 100) { name = name };

        public static Text Label(GameObject parent, string name, string text = "", float x = 0, float y = 0, bool active = true)
        {
            Text t = Obj(name, parent, x, y, active).Add<Text>();
            t.text = text;
            return t;
        }

        public static RawImage Picture(GameObject parent, string name, string texture = null, float x = 0, float y = 0, bool active = true)
        {
            RawImage r = Obj(name, parent, x, y, active).Add<RawImage>();
            // With a null texture name the RawImage is left without a texture.
            if (texture != null) r.texture = Tex(texture);
            return r;
        }

        public static GameObject Panel(GameObject parent, string name, bool active = true, float x = 0, float y = 0)
        {
            GameObject g = Obj(name, parent, x, y, active);
            g.Add<Image>();
            return g;
        }

        /// <summary>An Image with a Button whose onClick calls target.method(args), as the scene wires it.</summary>
        public static GameObject Button(GameObject parent, string name, UnityEngine.Object target, string method, params object[] args) =>
            Button(parent, name, 0, 0, target, method, args);

        public static GameObject Button(GameObject parent, string name, float x, float y, UnityEngine.Object target, string method, params object[] args)
        {
            GameObject g = Obj(name, parent, x, y);
            g.Add<Image>();
            // The Image is added before the Button, and the click listener is wired only when a
            // target is given.
            Wire(g.Add<Button>().onClick, target, method, args);
            return g;
        }

        public static void Wire(UnityEventBase e, UnityEngine.Object target, string method, params object[] args)
        {
            // A null target adds nothing and raises no error, so the event is simply left empty.
            if (target != null) e.AddPersistentListener(target, method, args);
        }

        /// <summary>A tween that waits for the code to play it.</summary>
        public static T Tween<T>(this GameObject g, float duration = 0.3f) where T : uTools.Tweener
        {
            // The tween is disabled right after it is added, so it doesn't play until something
            // enables it; callers that set enabled = true afterwards make it play on its own.
            T t = g.Add<T>();
            t.duration = duration;
            t.enabled = false;
            return t;
        }

        /// <summary>A collider of the given size for 2D trigger contacts.</summary>
        public static BoxCollider2D Box(this GameObject g, float w = 100, float h = 100)
        {
            BoxCollider2D c = g.Add<BoxCollider2D>();
            // The size is in the object's local units; with no arguments it is 100 x 100.
            c.size = new Vector2(w, h);
            return c;
        }
    }

    /// <summary>A finger held on an object: onDown on press, onUp on release (the scenes' hold buttons).</summary>
    public class HoldButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// Both events are created inline, so they are never null when Wire adds a listener.
        /// </summary>
        public UnityEvent onDown = new UnityEvent();
        public UnityEvent onUp = new UnityEvent();
        public void OnPointerDown(PointerEventData eventData) => onDown.Invoke();
        public void OnPointerUp(PointerEventData eventData) => onUp.Invoke();
    }

    /// <summary>
    /// AllowMultiple lets one builder method serve several scenes, as EventHandlerScene does for
    /// three names.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class SceneAttribute : Attribute
    {
        public string Name { get; }
        public SceneAttribute(string name) { Name = name; }
    }
}
