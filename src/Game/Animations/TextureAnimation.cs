/*
 * Plays a numbered texture sequence from Resources. The constructor builds one resource path per
 * frame in [startFrame, endFrame). Update derives the frame from elapsed time, loads it into
 * CurrentTexture only when the frame changes, and reports finished once time passes the last
 * frame. The class implements IAnimation directly, so AnimationManager can drive it.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Game.Animations
{
    public class TextureAnimation : IAnimation
    {
        private int framesPerSecond;
        private List<string> frameNames = new List<string>();
        private float passedTime;
        /// <summary>
        /// Starts at -1 so the first Update, which computes frame 0 from zero elapsed time, counts
        /// as a change and loads the first texture. With an empty frame list, that first call
        /// raises the finished event instead.
        /// </summary>
        private int currentFrame = -1;

        public Texture CurrentTexture { get; private set; }

        public TextureAnimation(string videoPath, string frameName, int startFrame, int endFrame, int framesPerSecond)
        {
            this.framesPerSecond = framesPerSecond;

            string endFrameStr = System.Convert.ToString(endFrame);
            for (int i = startFrame; i < endFrame; ++i)
            {
                string frameNumberStr = null;
                // Numbers are zero-padded to the digit count of endFrame when it has two or more
                // digits. startFrame 0 with endFrame 120 gives names ending in 000 through 119;
                // endFrame 8 gives 0 through 7.
                if (endFrameStr.Length > 1)
                {
                    frameNumberStr = i.ToString("D" + endFrameStr.Length);
                }
                else
                {
                    frameNumberStr = i.ToString();
                }

                frameNames.Add(videoPath + "/" + frameName + " " + frameNumberStr);
            }
        }

        public event OnAnimationFinishedDelegate OnAnimationFinished;

        /// <summary>
        /// Shows the frame that the passed time reaches at framesPerSecond, loading its texture from
        /// Resources; after the last frame, raises OnAnimationFinished once.
        /// </summary>
        public virtual void Update()
        {
            if (currentFrame >= frameNames.Count)
                return;

            int frame = (int)(passedTime * framesPerSecond);
            passedTime += Time.deltaTime;
            if (frame == currentFrame)
                return;

            currentFrame = frame;
            if (frame < frameNames.Count)
            {
                CurrentTexture = Resources.Load<Texture>(frameNames[frame]);
            }
            else if (OnAnimationFinished != null)
            {
                OnAnimationFinished(this);
            }
        }
    }
}
