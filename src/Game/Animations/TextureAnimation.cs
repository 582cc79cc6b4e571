using UnityEngine;
using System.Collections.Generic;
namespace Game.Animations
{
    public class TextureAnimation : IAnimation
    {
        private int framesPerSecond;
        private List<string> frameNames = new List<string>();

        public TextureAnimation(string videoPath, string frameName, int startFrame, int endFrame, int framesPerSecond)
        {
            this.framesPerSecond = framesPerSecond;

            string endFrameStr = System.Convert.ToString(endFrame);
            for (int i = startFrame; i < endFrame; ++i)
            {
                string frameNumberStr = null;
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

        public virtual void Update()
        {
        }
    }
}
