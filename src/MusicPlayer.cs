/*
 * Picks the music source at Start: the explicit file list when one is set, otherwise the named
 * theme. After that it asks MusicManager for the next track whenever the audio source stops.
 */
using UnityEngine;
using Game;

public class MusicPlayer : MonoBehaviour
{
    public string theme;
    public string[] filesToPlay;

    void Start()
    {
        if (filesToPlay == null || filesToPlay.Length == 0)
        {
            MusicManager.GetInstance().LoadTheme(theme);
        }
        else
        {
            MusicManager.GetInstance().SetPlayList(filesToPlay);
        }
    }

    void Update()
    {
        if (!audio.isPlaying)
        {
            audio.clip = MusicManager.GetInstance().GetNextSoundTrack();
            audio.Play();
        }
    }
}
