/*
 * Animations advance through Update and raise OnAnimationFinished, passing themselves as the
 * argument.
 */
namespace Game.Animations {
    public delegate void OnAnimationFinishedDelegate(IAnimation animation);
        
    public interface IAnimation {
        event OnAnimationFinishedDelegate OnAnimationFinished;
                
        void Update();
    }
}
