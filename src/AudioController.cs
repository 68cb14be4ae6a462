using UnityEngine;
using GameCommon;

/// <summary>
/// Plays sounds by SoundID. Looping sounds are the music, allowed while IsPlayBackAudio; one-shots
/// are effects, allowed while IsPlayPlayerAudio. There is no audio data: Music and LastEffect say
/// what would be sounding.
/// </summary>
public class AudioController : MonoBehaviour
{
    public static AudioController Instance = null;

    public bool IsPlayBackAudio = true;
    public bool IsPlayPlayerAudio = true;

    // 正在循环播放的音乐 (停止或关闭音乐时为 null)
    public SoundID? Music;
    // 最后播放的一次性音效
    public SoundID? LastEffect;

    private GameObject audioSourceObj;

    void Awake()
    {
        Instance = this;
    }

    public void Play(SoundID id, bool loop = false)
    {
        if (loop)
        {
            if (IsPlayBackAudio) Music = id;
        }
        else if (IsPlayPlayerAudio)
            LastEffect = id;
    }

    /// <summary>
    /// A role's own voice of the sound.
    /// </summary>
    public void Play(SoundID id, int roleId, bool loop)
    {
        Play(id, loop);
    }

    /// <summary>
    /// Stops the music, or with false the player's sounds.
    /// </summary>
    public void Stop(bool background = true)
    {
        if (background)
            Music = null;
        else
            LastEffect = null;
    }

    /// <summary>
    /// Player sounds now come from this object (a new player after a relay).
    /// </summary>
    public void SetAudioSource(GameObject go)
    {
        audioSourceObj = go;
    }
}
