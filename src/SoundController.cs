/*
 * Plays background music on one dedicated AudioSource and sound effects on a growing pool of child
 * AudioSources, all under the persistent singleton object. Clips come through ResourceController's
 * cache, and Awake preloads a fixed set of effect paths. Volumes are percentages combined by
 * multiplication: main times BGM, or main times effect. The callback variants wait for the clip
 * length in a coroutine and then invoke the delegate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoundController : CSingleton<SoundController>
{
    public delegate void AudioCallback();

    private AudioSource _bgmPlayer;
    private List<AudioSource> _effectList;
    #region 볼륨 관련 변수

    /// <summary>
    /// These factors come from percent values; main 50 and BGM 80 give 0.5 × 0.8 = 0.4 on the BGM
    /// source.
    /// </summary>
    private float _volumeAdjust = 1.0f;
    private float _bgmVolume = 1.0f;
    private float _effectVolume = 1.0f;

    private float AdjustBGMVolume()
    {
        return _volumeAdjust * _bgmVolume;
    }

    private float AdjustEffectVolume()
    {
        return _volumeAdjust * _effectVolume;
    }
    #endregion

    private void Awake()
    {
        // The BGM source lives on its own child so it can be controlled apart from the pooled
        // effect sources.
        GameObject BGM = new GameObject();

        BGM.transform.SetParent(transform);

        _bgmPlayer = BGM.AddComponent<AudioSource>();
        _effectList = new List<AudioSource>();

        PreLoadSound();
    }

    public void PreLoadSound()
    {
        // This only warms the cache; no source is assigned a clip here.
        string[] soundList = { "Sounds/click", "Sounds/pop", "Sounds/cash_register", "Sounds/repair_metal" };
        foreach (var filePath in soundList)
        {
            ResourceController.Instance.GetAudioClipForKey(filePath);
        }
    }

    #region 볼륨 조절
    public void SetMainVolume(int volume)
    {
        // The new value is reapplied to the BGM source and each pooled effect source right away,
        // so sounds already playing pick up the change.
        _volumeAdjust = volume * 0.01f;
        _bgmPlayer.volume = AdjustBGMVolume();
        foreach (var item in _effectList)
        {
            item.volume = AdjustEffectVolume();
        }
    }

    public void SetBGMVolume(int volume)
    {
        _bgmVolume = volume * 0.01f;
        _bgmPlayer.volume = AdjustBGMVolume();
    }

    public void SetEffectVolume(int volume)
    {
        _effectVolume = volume * 0.01f;
        foreach (var item in _effectList)
        {
            item.volume = AdjustEffectVolume();
        }
    }
    #endregion

    #region BGM 관련 행동

    public void PauseBGM()
    {
        _bgmPlayer.Pause();
    }

    public void StopBGM()
    {
        _bgmPlayer.Stop();
    }

    /// <summary>
    /// This resumes or restarts whatever clip is already assigned; the path overload changes the
    /// clip.
    /// </summary>
    public void PlayBGM(bool loop = true)
    {
        _bgmPlayer.volume = AdjustBGMVolume();
        _bgmPlayer.loop = loop;
        _bgmPlayer.Play();
    }

    public void PlayBGMWithCallback(string filePath, AudioCallback callback)
    {
        AudioClip clip = ResourceController.Instance.GetAudioClipForKey(filePath);
        // PlayOneShot leaves the assigned clip and loop setting untouched and can overlap what the
        // source is playing; the callback fires after clip.length seconds, even if the source is
        // stopped in between.
        _bgmPlayer.PlayOneShot(clip);
        StartCoroutine(DelayedCallback(clip.length, callback));
    }

    public void PlayBGMWithCallback(AudioClip clip, AudioCallback callback)
    {
        _bgmPlayer.PlayOneShot(clip);
        StartCoroutine(DelayedCallback(clip.length, callback));
    }

    private IEnumerator DelayedCallback(float time, AudioCallback callback)
    {
        // WaitForSeconds uses scaled time, so a Time.timeScale change stretches or shrinks the
        // delay.
        yield return new WaitForSeconds(time);
        callback();
    }

    public void PlayBGM(string filePath, bool loop = true)
    {
        // Playback stops first so the clip can be swapped, and the volume is recomputed from the
        // current settings.
        _bgmPlayer.Stop();
        _bgmPlayer.clip = ResourceController.Instance.GetAudioClipForKey(filePath);
        _bgmPlayer.volume = AdjustBGMVolume();
        _bgmPlayer.loop = loop;
        _bgmPlayer.Play();
    }
    #endregion

    #region Effect 관련 행동
    public void PauseAllEffectSound()
    {
        foreach (var item in _effectList)
        {
            item.Pause();
        }
    }

    public void StopAllEffectSound()
    {
        foreach (var item in _effectList)
        {
            item.Stop();
        }
    }

    public void PlayEffectWithCallback(string filePath, AudioCallback callback)
    {
        AudioSource player = GetUnUseEffectPlayer();
        AudioClip clip = ResourceController.Instance.GetAudioClipForKey(filePath);
        // The pooled source keeps whatever volume it was last given.
        player.PlayOneShot(clip);
        StartCoroutine(DelayedCallback(clip.length, callback));
    }

    public void PlayEffectWithCallback(AudioClip clip, AudioCallback callback)
    {
        AudioSource player = GetUnUseEffectPlayer();
        player.PlayOneShot(clip);
        StartCoroutine(DelayedCallback(clip.length, callback));
    }

    public void PlayEffectSound(string filePath)
    {
        AudioSource effectPlayer = GetUnUseEffectPlayer();

        effectPlayer.clip = ResourceController.Instance.GetAudioClipForKey(filePath);
        effectPlayer.volume = AdjustEffectVolume();
        effectPlayer.Play();
    }

    /// <summary>
    /// Picks the last source in the pool that is not playing and grows the pool only when every
    /// source is busy; the pool never shrinks.
    /// </summary>
    private AudioSource GetUnUseEffectPlayer()
    {
        AudioSource audio = null;

        if (_effectList.Count == 0)
        {
            audio = CreateNewAudioPlayer();
            return audio;
        }

        foreach (var item in _effectList)
        {
            if (!item.isPlaying)
            {
                audio = item;
            }
        }

        if (audio == null)
        {
            audio = CreateNewAudioPlayer();
        }

        return audio;
    }

    private AudioSource CreateNewAudioPlayer()
    {
        GameObject newAudio = new GameObject();

        newAudio.transform.SetParent(transform);

        AudioSource newSource = newAudio.AddComponent<AudioSource>();
        // New sources start at the current effect volume, matching what the setters apply to the
        // rest of the pool.
        newSource.volume = AdjustEffectVolume();

        _effectList.Add(newSource);

        return newSource;
    }
    #endregion

}
