/*
 * Slides a UI RectTransform horizontally between a side position and zero anchored position. The
 * constructor snaps the element to the start position and precomputes the end one. Each Update
 * then moves it toward the end by Time.deltaTime * Speed and raises the finished event on arrival.
 */
using UnityEngine;
namespace Game.Animations
{
    public class SlideInOutUIAnimation : AbstractAnimation
    {
        public enum AnimationType
        {
            LEFT, RIGHT, CENTER
        }

        private AnimationType slideStartType;
        private AnimationType slideEndType;
        private Vector2 moveTo;

        private RectTransform rectTransform;

        public SlideInOutUIAnimation(RectTransform rectTransform, AnimationType slideStartType, AnimationType slideEndType)
            : base(rectTransform.gameObject)
        {
            this.rectTransform = rectTransform;
            this.slideStartType = slideStartType;
            this.slideEndType = slideEndType;

            // The same pos is reused for both ends, and only CENTER writes y, so y is always 0 for
            // both the start and the end.
            Vector2 pos = Vector2.zero;
            ProcessDestination(ref pos, this.slideStartType);
            rectTransform.anchoredPosition = pos;

            ProcessDestination(ref pos, this.slideEndType);
            moveTo = pos;
        }

        public float Speed { get; set; }

        private void ProcessDestination(ref Vector2 pos, AnimationType type)
        {
            switch (type)
            {
                case AnimationType.LEFT:
                    // The centre of the element ends up half its width beyond half the screen
                    // width. Screen.width is an int, so the halving is integer division: a width
                    // of 1080 and a 200-wide rect give -540 - 100 = -640.
                    pos.x = -Screen.width / 2 - rectTransform.rect.width / 2;
                    break;
                case AnimationType.RIGHT:
                    pos.x = Screen.width / 2 + rectTransform.rect.width / 2;
                    break;
                case AnimationType.CENTER:
                    pos.x = 0;
                    pos.y = 0;
                    break;
            }
        }

        public override void Update()
        {
            rectTransform.anchoredPosition = Vector2.MoveTowards(rectTransform.anchoredPosition, moveTo, Time.deltaTime * Speed);
             
            if (rectTransform.anchoredPosition == moveTo)
            {
                NotifyFinished();
            }
        }
    }
}
