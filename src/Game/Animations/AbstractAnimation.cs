/*
 * Base for animations of one GameObject. It keeps the target object for subclasses and owns the
 * finished event. Subclasses raise that event through NotifyFinished when their own Update decides
 * they are done; with no subscriber, NotifyFinished does nothing.
 */
using UnityEngine;
namespace Game.Animations
{
    public abstract class AbstractAnimation : IAnimation
    {
        public event OnAnimationFinishedDelegate OnAnimationFinished;
        protected GameObject gameObject;

        public AbstractAnimation(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public abstract void Update();

        protected void NotifyFinished()
        {
            if (OnAnimationFinished != null)
            {
                OnAnimationFinished(this);
            }
        }
    }
}
