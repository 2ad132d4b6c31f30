// Stand-in for the uTools tween library: TweenAlpha, TweenColor, TweenPosition, TweenRotation,
// TweenScale, TweenRect and TweenShake. A tween runs while enabled, on unscaled time, from where it
// stands toward the end of its direction; at the end it applies the end value, disables itself and
// invokes onFinished once. Linear only (src/uTools keeps the EaseType and Direction enums).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace uTools
{
    public abstract class Tweener : MonoBehaviour
    {
        public float duration = 1f;
        public float delay = 0f;
        public UnityEvent onFinished = new UnityEvent();

        float factor;
        int direction = 1;
        float delayLeft;

        public void Play(bool forward)
        {
            direction = forward ? 1 : -1;
            delayLeft = delay;
            enabled = true;
        }

        public void PlayReverse() => Play(false);

        /// <summary>Returns to the start of the current direction.</summary>
        public void ResetToBeginning()
        {
            factor = direction > 0 ? 0f : 1f;
            delayLeft = delay;
            Sample(factor);
        }

        void Update()
        {
            float dt = Time.unscaledDeltaTime;
            if (delayLeft > 0f) { delayLeft -= dt; return; }
            factor += direction * (duration > 0f ? dt / duration : 1f);
            bool end = direction > 0 ? factor >= 1f : factor <= 0f;
            if (end) factor = direction > 0 ? 1f : 0f;
            Sample(factor);
            if (!end) return;
            enabled = false;
            onFinished.Invoke();
        }

        protected abstract void Sample(float t);
    }

    public class TweenAlpha : Tweener
    {
        public float from = 1f, to = 1f;
        protected override void Sample(float t)
        {
            Graphic g = GetComponent<Graphic>();
            if (g == null) return;
            Color c = g.color;
            c.a = from + (to - from) * t;
            g.color = c;
        }
    }

    public class TweenColor : Tweener
    {
        public Color from = Color.white, to = Color.white;
        public Color value
        {
            get => GetComponent<Graphic>() != null ? GetComponent<Graphic>().color : Color.white;
            set { if (GetComponent<Graphic>() != null) GetComponent<Graphic>().color = value; }
        }
        protected override void Sample(float t) => value = Color.Lerp(from, to, t);
    }

    public class TweenPosition : Tweener
    {
        public Vector3 from, to;
        protected override void Sample(float t) => transform.localPosition = Vector3.Lerp(from, to, t);
    }

    public class TweenRotation : Tweener
    {
        public Vector3 from, to;
        protected override void Sample(float t) => transform.localEulerAngles = Vector3.Lerp(from, to, t);
    }

    public class TweenScale : Tweener
    {
        public Vector3 from = Vector3.one, to = Vector3.one;
        protected override void Sample(float t) => transform.localScale = Vector3.Lerp(from, to, t);
    }

    public class TweenRect : Tweener
    {
        public Rect from, to;
        protected override void Sample(float t)
        {
            var rect = (RectTransform)transform;
            rect.anchoredPosition = Vector2.Lerp(from.position, to.position, t);
            rect.sizeDelta = Vector2.Lerp(from.size, to.size, t);
        }
    }

    /// <summary>Shakes the local position by up to `to` around where it stood when first played.</summary>
    public class TweenShake : Tweener
    {
        public Vector3 from, to = new Vector3(10f, 10f, 0f);
        bool hasOrigin;
        Vector3 origin;
        protected override void Sample(float t)
        {
            if (!hasOrigin) { origin = transform.localPosition; hasOrigin = true; }
            float wave = Mathf.Clamp01(1f - t) * (float)System.Math.Sin(t * System.Math.PI * 8);
            transform.localPosition = origin + from + (to - from) * wave;
        }
    }
}
