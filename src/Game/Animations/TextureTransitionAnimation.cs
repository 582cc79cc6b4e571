/*
 * Raises a Blend float on an Image's material from 0 toward 1, growing by Speed per second and
 * written on every Update. Once the total passes 1, it is clamped to 1 and the finished event is
 * raised; for example, Speed 0.5 finishes after about two seconds.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Game.Animations
{
    public class TextureTransitionAnimation : AbstractAnimation
    {
        protected Image image;
        protected float totalBlend;

        public TextureTransitionAnimation(Image image) : base(image.gameObject)
        {
            this.image = image;
        }

        public float Speed { get; set; }

        public override void Update()
        {
            totalBlend += Speed * Time.deltaTime;

            if (totalBlend > 1)
            {
                totalBlend = 1;
                NotifyFinished();
            }

            image.material.SetFloat("_Blend", totalBlend);
        }
    }
}
