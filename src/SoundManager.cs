/*
 * Plays sound effects and background music from asset bundles. SwitchScene must run before
 * PlayAudio can play anything, since it loads the scene clip holder and the common one. Sound IDs
 * resolve through the sound table and search both holders. PlayMusic loads a track only when its
 * name changes and starts a fade-in, while Update advances fades and the volume ramps requested by
 * VolumeCtrl.
 */
using ClientCore;
using UnityEngine;
using Loxodon.Framework.Contexts;
using Loxodon.Framework.Bundles;

public class SoundManager : MonoBehaviour {
    public AudioSource music;
    string _musicName;

    public AudioSource sound;

    private AudioClipsHolder _commonAudioClips; // common audio clips
    private AudioClipsHolder _sceneAudioClips; // the clips that changed by scenes

    public static SoundManager instance {
        get {
            return Singleton<SoundManager>.Instance;
        }
    }

    bool _fadeOuting;
    bool _fadeInning;
    /// <summary>
    /// Length in seconds of a full fade; _fadeInOutTime counts up toward it.
    /// </summary>
    float _fadeInOutTimeMax = 1.0f;
    float _fadeInOutTime;
    AssetBundleManager _bundleManager;

    /// <summary>
    /// 地图上是否显示猫
    /// </summary>
    [HideInInspector] public bool MapAIInScreen = false;
    /// <summary>
    /// isChange, speed and volumeTo drive the ramp in Update. VolumeCtrl sets speed to +3 or -3
    /// volume per second.
    /// </summary>
    private bool isChange;
    public float BGMMinVolume = 0.2f;
    private int speed = 3;
    private float volumeTo = 1;
    void Awake () {
        ApplicationContext context = Context.GetApplicationContext();
        _bundleManager = context.GetService<AssetBundleManager>();
    }
    AudioClipsHolder LoadAudioHolder(string name)
    {

        // The part before the first underscore, lower-cased, names the bundle, so Level_Sounds
        // loads from audio/prefabs/level.
        string[] nameParts = name.Split('_');
        IBundle bundle = _bundleManager.GetBundle("audio/prefabs/" + nameParts[0].ToLower());
        var holderPrefab = bundle.LoadAsset<GameObject>("07.Audio/Prefabs/" + name + ".prefab");
        GameObject holderObject = Instantiate(holderPrefab);

        return holderObject.GetComponent<AudioClipsHolder>();
    }

    /// <summary>
    /// switch the scene to load the sounds that related to scene
    /// </summary>
    /// <param name="sceneType">Scene type.</param>
    public void SwitchScene(SceneType sceneType)
    {
        string name = null;
        if (sceneType == SceneType.GAME)
        {
            name = "Level_Sounds";
        }
        else if (sceneType == SceneType.HALL)
        {
            name = "Map_Sounds";
        }
        if (name != null)
        {
            // If a holder with the same name is already loaded, this returns at once and skips the
            // common reload too. A different holder is destroyed first.
            if (_sceneAudioClips != null)
            {
                if (_sceneAudioClips.name == name)
                    return;
                Destroy(_sceneAudioClips.gameObject);
            }
            // begin to load the new holder
            _sceneAudioClips = LoadAudioHolder(name);
        }
        // Reached for any scene type, including ones that load no scene holder.
        _commonAudioClips = LoadAudioHolder("Common_Sounds");
    }

    public void PlayAudio(int soundId, float delay = 0, bool isLoop = false) {
        string soundName = TSingleton<TableDB>.Singleton.SoundFileTable[soundId].m_SoundName;
        if(_commonAudioClips == null){
            Debug.Log("_commonAudioClips null!");
            return;
        }
        if (soundName == null) {
            Debug.Log("Sound Name null: " + soundName);
            return;
        }
       
        AudioClip clip = _commonAudioClips.TryGetAudioClip(soundName);
        if (clip == null)
        {

            // Falls back to the scene holder, when one is loaded, if the common one lacks the clip.
            if (_sceneAudioClips != null)
                clip =  _sceneAudioClips.TryGetAudioClip(soundName);
        }
        if (clip != null) {
            // With a delay, the clip is played once after it at full volume, if sound is on; the
            // loop flag is not used.
            if (delay > 0) {
                if (PlayerData.instance.isSoundOpen)
                    LeanTween.delayedSound(clip, Vector3.zero, 1.0f).delay = delay;
            }
            else {
                if (PlayerData.instance.isSoundOpen) {
                    // Looping sounds take over the single sound source and replace its clip;
                    // initSound stops and clears it.
                    if (isLoop) {
                        sound.clip = clip;
                        sound.loop = isLoop;
                        sound.Play();
                    } else {
                        sound.PlayOneShot(clip);
                    }
                }
            }
        } else {
            Debug.LogErrorFormat("clip {0} is null",soundName);
        }
    }

    /// <summary>
    /// Searches the scene holder before the common one. It returns null when no scene holder is
    /// loaded, even if the common one has the clip.
    /// </summary>
    public AudioClip GetAudioClip(int soundid)
    {
        string soundName = TSingleton<TableDB>.Singleton.SoundFileTable[soundid].m_SoundName;

        if (_sceneAudioClips == null)
        {
            return null;
        }

        if (soundName == null) {
            Debug.Log("Sound Name null: " + soundName);
            return null;
        }

        AudioClip clip = _sceneAudioClips.TryGetAudioClip(soundName);
        if (clip == null)
        {
            clip = _commonAudioClips.TryGetAudioClip(soundName);
        }
        if (clip == null)
        {
            Debug.LogErrorFormat("clip {0} is null", soundName);
            return null;
        }

        return clip;
    }
    public void initSound() {
        sound.clip = null;
        sound.loop = false;
        sound.Stop();
    }

    /// <summary>
    /// play music, like pingBGM
    /// </summary>
    /// <param name="name">Name.</param>
    public void PlayMusic(string name, bool loop = true) {
        bool isPlayAudio = true;
        if(_musicName != name)
        {
            //MUSIC_5@ResourcesAssets.audio.assets/resources/07.audio/music/bgm/music5.mp3
            string[] nameParts = name.Split('_');
            // The name must contain an underscore, since the part after the first one names the
            // bundle; Bgm_map loads from audio/music/map.
            IBundle bundle = _bundleManager.GetBundle("audio/music/" + nameParts[1]);
            var loadClip = bundle.LoadAsset<AudioClip>("07.Audio/Music/" + name + ".mp3");
            music.clip = loadClip;

        }else if(music.isPlaying)
        {
            // The same track still playing is left alone, while the same track stopped is
            // replayed.
            isPlayAudio = false;
        }

        // A fade-out in progress is cancelled and the track restarts.
        if (_fadeOuting)
        {
            _fadeOuting = false;
            _fadeInOutTime = 0;
            isPlayAudio = true;
        }

        _musicName = name;
        music.loop = loop;
        if (isPlayAudio)
        {
            music.Play();
            // Playback starts at volume 0, and Update fades it to 1 over _fadeInOutTimeMax
            // seconds.
            _fadeInning = true;
            
            _fadeInOutTime = 0f;
            music.volume = 0;
        }

        // With music switched off the track is stopped; a track already playing is not restarted.
        if (PlayerData.instance.IsMusicOpen && isPlayAudio)
        {
            music.Play ();
        }else if(!PlayerData.instance.IsMusicOpen){
            music.Stop ();
        }
    }

    void Update()
    {
        // A fade-out clears the fade-in flag. Volume is 1 minus elapsed over max, for example 0.75
        // after 0.25 s of a 1 s fade.
        if (_fadeOuting)
        {
            _fadeInning = false;

            _fadeInOutTime += Time.deltaTime;
            if (_fadeInOutTime >= _fadeInOutTimeMax)
            {
                _fadeOuting = false;
                music.volume = 0;

                music.Stop();
            }
            else
            {
                music.volume = 1 - _fadeInOutTime / _fadeInOutTimeMax;
            }
        }
        if (_fadeInning)
        {
            _fadeInOutTime += Time.deltaTime;
            if (_fadeInOutTime >= _fadeInOutTimeMax)
            {
                _fadeInning = false;
                music.volume = 1;
            }
            else
            {
                music.volume = _fadeInOutTime / _fadeInOutTimeMax;
            }
        }
        if (PlayerData.instance.isSoundOpen)
        {
            if (isChange)
            {
                // The ramp clamps volume to BGMMinVolume..1 and stops at volumeTo. While no map
                // cat is on screen, volume resting at the minimum is ramped back up.
                music.volume = Mathf.Clamp(music.volume + Time.deltaTime * speed, BGMMinVolume, 1);
                if (music.volume == volumeTo)
                {
                    isChange = false;
                }
            }
            if (!MapAIInScreen && music.volume == BGMMinVolume)
                VolumeCtrl(true);
        }
        else if(music.volume != 1)
        {
            // With sound off, music volume is held at 1.
            music.volume = 1;
        }
    }

    /// <summary>
    /// A true argument ramps toward 1 at +3 per second; false ramps toward BGMMinVolume at -3, so
    /// going from 1 to 0.2 takes about 0.27 s.
    /// </summary>
    public void VolumeCtrl(bool add)
    {
        isChange = true;
        if (add)
        {
            volumeTo = 1;
            speed = 3;
        }
        else
        {
            volumeTo = BGMMinVolume;
            speed = -3;
        }
    }
    public void SetMaxVolume()
    {
        isChange = false;
        music.volume = 1;
    }
}
