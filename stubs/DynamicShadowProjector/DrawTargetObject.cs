// Stand-in for the Dynamic Shadow Projector plug-in's DrawTargetObject: it keeps the transform
// whose shadow it would draw; nothing is rendered.
using UnityEngine;

namespace DynamicShadowProjector
{
    public class DrawTargetObject : MonoBehaviour
    {
        public Transform target;
    }
}
