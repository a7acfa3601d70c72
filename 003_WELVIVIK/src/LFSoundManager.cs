/*
 * Central sound-effect player. Awake registers it as Instance and indexes every child
 * LFSoundObject by soundName, so Play and Stop look sounds up by enum and ignore names with no
 * entry. Dialog voice files use a separate LFSoundObject on this object, LoadSound, whose clip is
 * replaced on each call.
 */
using UnityEngine;
using System.Collections.Generic;
using static LFResourceManager;

public class LFSoundManager : MonoBehaviour
{
    public static LFSoundManager Instance;
    public Dictionary<SoundName, LFSoundObject> audioSourcesDic;
    LFSoundObject LoadSound;

    void Awake()
    {
        Instance = this;

        InitData();

        LoadSound = transform.GetOrAddComponent<LFSoundObject>();
    }

    void InitData()
    {
        LFSoundObject[] audioSources = transform.GetComponentsInChildren<LFSoundObject>();
        audioSourcesDic = new Dictionary<SoundName, LFSoundObject>();

        foreach (LFSoundObject audioSource in audioSources)
        {
            // Dictionary.Add throws on a duplicate key, so two children with the same soundName
            // stop InitData here.
            audioSourcesDic.Add(audioSource.soundName, audioSource);
        }

    }

    public void Play(SoundName name)
    {
        LFSoundObject sound;
        if (audioSourcesDic.TryGetValue(name, out sound))
        {
            sound.Play();
        }
    }

    public void Stop(SoundName name)
    {
        LFSoundObject sound;
        if (audioSourcesDic.TryGetValue(name, out sound))
        {
            sound.Stop();
        }
    }

    public void PlayDialogSoundFile(string soundFileName, bool loop = false)
    {
        string subPath = "AssetBundle/Sounds/SFX/Dialog/";
        AudioClip clip;

        if (LFDataManager.systemInfo.useAssetBundles)
        {
            // With asset bundles the clip comes from the preloaded "voice" assets; otherwise from
            // Resources under subPath.
            clip = LFGameManager.Resource.GetAssetPreLoad<AudioClip>("voice", soundFileName);
        }
        else
        {
            clip = Resources.Load(subPath + soundFileName) as AudioClip;
        }
        LoadSound.source.clip = clip;
        LoadSound.source.loop = loop;
        LoadSound.Play();
    }
}
