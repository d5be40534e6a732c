// Stand-in for DOTween (DG.Tweening): tweens take effect at once, nothing is animated.
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        OutBack
    }

    public class Tween
    {
    }

    public class Tweener : Tween
    {
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            target.localScale = endValue;
            return new Tweener();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }
    }

    // A move animation: play puts its transform's localPosition at endValueV3, rewind puts back
    // the position it had before the first play.
    public class DOTweenAnimation : MonoBehaviour
    {
        public Vector3 endValueV3;
        Vector3 startPosition;
        bool hasStart;

        public void DOPlay()
        {
            if (!hasStart)
            {
                startPosition = transform.localPosition;
                hasStart = true;
            }
            transform.localPosition = endValueV3;
        }

        public void DORestart()
        {
            DOPlay();
        }

        public void DORewind()
        {
            if (hasStart)
            {
                transform.localPosition = startPosition;
            }
        }
    }
}
