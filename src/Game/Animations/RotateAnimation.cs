/*
 * Spins a GameObject by adding RotationLocalEuler degrees per second to its local Euler angles on
 * each Update; it has no end condition and never raises the finished event.
 */
using UnityEngine;
namespace Game.Animations
{
    public class RotateAnimation : AbstractAnimation
    {
        public RotateAnimation(GameObject gameObject) : base(gameObject)
        {
            
        }

        public Vector3 RotationLocalEuler { get; set; }

        public override void Update()
        {
            gameObject.transform.localEulerAngles += RotationLocalEuler * Time.deltaTime;
        }
    }
}
