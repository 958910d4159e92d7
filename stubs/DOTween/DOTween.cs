// A small working replacement of DOTween, written from the puzzle scripts' calls: tweens of alpha,
// scale, rotation and height, run on the host's frames by a hidden MonoBehaviour.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutBack,
        InBack
    }

    /// <summary>
    /// Reads its start value on its first step; its last step sets the end value, then runs
    /// OnComplete, then OnKill.
    /// </summary>
    public class Tweener
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static GameObject runner;
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        readonly Vector3 end;
        readonly float duration;
        Vector3 start;
        float elapsed = -1;
        /// <summary>
        /// A tween with no SetEase runs linearly here, unlike DOTween, whose default ease is
        /// OutQuad.
        /// </summary>
        Ease ease;
        TweenCallback onComplete;
        TweenCallback onKill;

        internal Tweener(Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            this.get = get;
            this.set = set;
            this.end = end;
            this.duration = duration;
            if (runner == null)
            {
                runner = new GameObject("[DOTween]");
                runner.AddComponent<Runner>();
            }
            tweens.Add(this);
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tweener OnKill(TweenCallback action)
        {
            onKill = action;
            return this;
        }

        void Step()
        {
            if (elapsed < 0)
            {
                elapsed = 0;
                start = get();
            }
            elapsed += Time.deltaTime;
            if (elapsed < duration)
            {
                float k = Evaluate(elapsed / duration);
                set(new Vector3(start.x + (end.x - start.x) * k, start.y + (end.y - start.y) * k, start.z + (end.z - start.z) * k));
                return;
            }
            set(end);
            tweens.Remove(this);
            onComplete?.Invoke();
            onKill?.Invoke();
        }

        float Evaluate(float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.OutBack:
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                case Ease.InBack:
                    return t * t * ((s + 1) * t - s);
                default:
                    return t;
            }
        }

        class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (Tweener t in tweens.ToArray())
                {
                    t.Step();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return new Tweener(() => new Vector3(target.color.a, 0, 0), v => target.color.a = v.x, new Vector3(endValue, 0, 0), duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return new Tweener(() => new Vector3(target.color.a, 0, 0), v => target.color.a = v.x, new Vector3(endValue, 0, 0), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(() => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(() => new Vector3(target.localPosition.y, 0, 0), v => target.localPosition.y = v.x, new Vector3(endValue, 0, 0), duration);
        }
    }
}
