/*
 * Plays a frame sequence as video. Start builds a TextureAnimation from the frame range and rate,
 * and each frame advances it and shows its current texture on this object's GUITexture.
 */
using UnityEngine;
using Game.Animations;

public class VideoPlayer : MonoBehaviour
{
    public string videoPath;
    public int framesPerSecond;
    public string frameName;
    public int startFrame;
    public int endFrame;

    TextureAnimation anim;

    void Start()
    {
        anim = new TextureAnimation(videoPath, frameName, startFrame, endFrame, framesPerSecond);
    }

    void Update()
    {
        anim.Update();
        guiTexture.texture = anim.CurrentTexture;
    }
}
