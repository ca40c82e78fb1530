// Stand-in for the DOTween plug-in: DOScale moves a transform's scale over time, DOPause pauses its tweens.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        internal Transform target;
        internal Vector3 from, to;
        internal float duration, elapsed;
        internal bool paused;
    }

    public static class ShortcutExtensions
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var tween = new Tweener { target = target, from = target.localScale, to = endValue, duration = duration };
            tweens.Add(tween);
            return tween;
        }

        /// <summary>Pauses the target's tweens and says how many.</summary>
        public static int DOPause(this Component target)
        {
            var mine = tweens.FindAll(t => t.target == target.transform && !t.paused);
            mine.ForEach(t => t.paused = true);
            return mine.Count;
        }

        internal static void Tick(float deltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.target) { tweens.Remove(t); continue; }
                if (t.paused) continue;
                t.elapsed += deltaTime;
                // Progress here is linear in elapsed time, while DOTween's default ease is
                // OutQuad.
                t.target.localScale = Vector3.Lerp(t.from, t.to, t.elapsed / t.duration);
                if (t.elapsed >= t.duration) tweens.Remove(t);
            }
        }
    }
}
