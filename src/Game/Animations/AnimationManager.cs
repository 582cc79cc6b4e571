/*
 * Drives a list of IAnimation objects. AddAnimation subscribes the manager to the animation's
 * finished event and appends the animation. Each Update call advances every animation once, then
 * removes the ones that reported finishing during that pass.
 */
using System.Collections.Generic;
namespace Game.Animations
{
    public class AnimationManager
    {
        private IList<IAnimation> animationsToRemove = new List<IAnimation>();
        private IList<IAnimation> animations = new List<IAnimation>();

        public AnimationManager()
        {
            
        }

        public int RunninAnimationsCount
        {
            get
            {
                return animations.Count;
            }
        }

        public void AddAnimation(IAnimation animation)
        {
            animation.OnAnimationFinished += OnAnimationFinished;
            animations.Add(animation);
        }

        /// <summary>
        /// Only queues the animation here. Removing it at once would change the animations list
        /// while Update is still enumerating it in its foreach, which throws; queued animations are
        /// removed at the end of the same Update.
        /// </summary>
        private void OnAnimationFinished(IAnimation animation)
        {
            animationsToRemove.Add(animation);
        }

        public void Update()
        {
            foreach (var animation in animations)
            {
                animation.Update();
            }

            foreach (var removeAnim in animationsToRemove)
            {
                animations.Remove(removeAnim);
            }
            animationsToRemove.Clear();
        }
    }
}
