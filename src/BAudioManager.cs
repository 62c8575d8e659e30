using DG.Tweening;
using UnityEngine;

public class BAudioManager : MonoBehaviour
{
    /// <summary>
    /// Created on first access; OnDestroy clears it so the next access builds a fresh one.
    /// </summary>
    private static BAudioManager instance = null;

    public static BAudioManager Instance
    {
        get
        {
            if (instance == null)
                instance = SingletonScriptGenerator.Create<BAudioManager>();

            return instance;
        }
    }

    private static bool musicMuted;
    private static bool sfxMuted;

    /// <summary>
    /// Saved.
    /// </summary>
    public static bool MusicMuted
    {
        get
        {
            SaveLoadManager.EnsureLoaded();
            return musicMuted;
        }
        set
        {
            SaveLoadManager.EnsureLoaded();
            musicMuted = value;
        }
    }

    /// <summary>
    /// Saved.
    /// </summary>
    public static bool SfxMuted
    {
        get
        {
            SaveLoadManager.EnsureLoaded();
            return sfxMuted;
        }
        set
        {
            SaveLoadManager.EnsureLoaded();
            sfxMuted = value;
        }
    }

    /// <summary>
    /// Two tracks, muted while MusicMuted is set.
    /// </summary>
    private AudioSource[] music;

    private void Awake()
    {
        music = new[] { gameObject.AddComponent<AudioSource>(), gameObject.AddComponent<AudioSource>() };
    }

    private void Update()
    {
        foreach (AudioSource track in music)
            track.mute = MusicMuted;
    }

    public void CreateAndPlayAudio(AudioClip _clip)
    {
        if (!SfxMuted)
        {
            AudioSource source = gameObject.AddComponent<AudioSource>();
            source.clip = _clip;
            source.Play();
            BCoroutine.WaitAndPerformRealtime(() => Destroy(source), _clip.length);
        }
    }

    public void ToggleMuteSound(AudioType _type)
    {
        if (_type == AudioType.Music)
            MusicMuted = !MusicMuted;
        else
            SfxMuted = !SfxMuted;
    }

    /// <summary>
    /// Moves music track _track to _volume over _time, in real time so it works while paused.
    /// </summary>
    public void AdjustMusicVolume(float _volume, float _time, int _track)
    {
        music[_track].DOFade(_volume, _time).SetUpdate(true);
    }

    private void OnDestroy()
    {
        instance = null;
    }
}
