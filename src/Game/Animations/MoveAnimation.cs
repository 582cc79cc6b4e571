/*
 * Moves a GameObject toward MoveTo by at most Time.deltaTime * Speed per Update, handing each step
 * to the ITransformation that TransformFactory builds for the object. It raises the finished event
 * once the transform's position compares equal to MoveTo under Unity's tolerant Vector3 equality.
 */
using UnityEngine;
namespace Game.Animations
{
    public class MoveAnimation : AbstractAnimation
    {
        protected ITransformation transformation;

        public MoveAnimation(GameObject gameObject) : base(gameObject)
        {
            transformation = TransformFactory.createTransformation(gameObject);
        }

        public Vector3 MoveTo { get; set; }
        public float Speed { get; set; }

        public override void Update()
        {
            transformation.MoveTowards(MoveTo, Time.deltaTime * Speed);
             
            if (gameObject.transform.position == MoveTo)
            {
                NotifyFinished();
            }
        }
    }
}
