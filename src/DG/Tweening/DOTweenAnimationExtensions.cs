/*
 * Adds a Component extension that reports whether the component is of type T, a subclass of T, or
 * implements T.
 */
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 1591

namespace DG.Tweening {
    public static class DOTweenAnimationExtensions {

        public static bool IsSameOrSubclassOf<T>(this Component t)
        {
            return t is T;
        }
    }
}
