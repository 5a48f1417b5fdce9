using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenAnimationExtensions
    {

        /// <summary>
        /// Returns true only if this instance is of type T or subclass of T.
        /// </summary>
        /// <param name="t">The Component to test</param>
        /// <typeparam name="T">The Component to test against</typeparam>
        public static bool IsSameOrSubclassOf<T>(this Component t)
        {
            // A null component gives false. T may also be an interface.
            return t is T;
        }
    }
}
