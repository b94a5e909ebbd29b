/*
 * Plays background music and one-shot sound effects through two AudioSources owned by a single
 * shared instance. CreatAudioControl must run once, after PlayerSys.Instance exists, before
 * anything uses Instance. The constructor loads every clip from Resources and reads the saved
 * on/off setting. Music changes run as coroutines that fade the music source out and back in. The
 * running fade is kept in ChangeAudioTask so that each new request stops the previous one.
 * IsPlayMusic gates both music and effects, and setting it writes the value back to PlayerSys.
 */
using UnityEngine;
using System.Collections;
public class AudioControl {
    public enum MusicType {
        None,
        Login,
        Game
    }

    /// <summary>
    /// PlaySound picks a clip by a case for each value here, so a new value needs its own case and
    /// clip field to play its own sound.
    /// </summary>
    public enum SounType {
        Start,
        Equip,
        Level,
        Store,
        Upgrade,
        Item,
        Win,
        Lose,
        Unlock,
        BuyBomb,
        Rage,
        GetGold,
        Poison,
        Stone,
        BoxDead,
    }

    public static AudioControl Instance;

    /// <summary>
    /// Music_ carries the long tracks whose volume the fade coroutines step; Sound_ below carries
    /// effects played with PlayOneShot, which can overlap.
    /// </summary>
    private AudioSource Music_;
    private MusicType MusicTypeInst_;
    private AudioClip MusicClicp_;

    private AudioClip LoginClicp_;

    private AudioSource Sound_;

    private AudioClip StartClicp_;
    private AudioClip EquipWeaponClip_;
    private AudioClip LvelClip_;
    private AudioClip StoreClip_;
    private readonly AudioClip UpgradeClip_;
    private readonly AudioClip ItemClip_;
    /// <summary>
    /// Holds the effect chosen by the last PlaySound call and keeps it between calls.
    /// </summary>
    private AudioClip SoundClip_;
    private readonly AudioClip GameClicp_;
    private readonly AudioClip WinClicp_;
    private readonly AudioClip LoseClicp_;
    private readonly AudioClip UnlockClicp_;
    private readonly AudioClip BuyBombClicp_;
    private readonly AudioClip RageClicp_;
    private readonly AudioClip GetGoldClip_;
    private readonly AudioClip PoisonClip_;
    private readonly AudioClip StoneClip_;
    private readonly AudioClip BoxDead_;

    /// <summary>
    /// The only handle on the fade coroutine currently driving Music_.volume; PlayMusic, StopMusic
    /// and QuickStopMusic stop it before starting a new one.
    /// </summary>
    private Task ChangeAudioTask;

    private bool isPlayMusic_ = true;
    /// <summary>
    /// PlayMusic, PauseMusic, UnPauseMusic and both PlaySound overloads check this flag; StopMusic
    /// and QuickStopMusic do not.
    /// </summary>
    public bool IsPlayMusic {
        get {
            return isPlayMusic_;
        }

        set {
            isPlayMusic_ = value;
            PlayerSys.Instance.SetMusicStatus(value);
        }
    }

    /// <summary>
    /// Resources.Load returns null when no asset exists at a path, so a missing effect clip shows
    /// up later as the warning in PlaySound.
    /// </summary>
    private AudioControl(AudioSource music, AudioSource sound) {
        Music_ = music;
        Sound_ = sound;
        LoginClicp_ = Resources.Load<AudioClip>("Audio/Login");
        GameClicp_ = Resources.Load<AudioClip>("Audio/Battle");

        WinClicp_ = Resources.Load<AudioClip>("Audio/win");
        StartClicp_ = Resources.Load<AudioClip>("Audio/start");
        EquipWeaponClip_ = Resources.Load<AudioClip>("Audio/equip");
        LvelClip_ = Resources.Load<AudioClip>("Audio/level");
        StoreClip_ = Resources.Load<AudioClip>("Audio/store");
        UpgradeClip_ = Resources.Load<AudioClip>("Audio/upgrade");
        ItemClip_ = Resources.Load<AudioClip>("Audio/boom");
        LoseClicp_ = Resources.Load<AudioClip>("Audio/lose");
        UnlockClicp_ = Resources.Load<AudioClip>("Audio/unlock");
        BuyBombClicp_ = Resources.Load<AudioClip>("Audio/pay");
        RageClicp_ = Resources.Load<AudioClip>("Audio/rage");
        GetGoldClip_ = Resources.Load<AudioClip>("Audio/gold");
        PoisonClip_ = Resources.Load<AudioClip>("Audio/poison");
        StoneClip_ = Resources.Load<AudioClip>("Audio/stone");
        BoxDead_ = Resources.Load<AudioClip>("Audio/box_dead");

        // Writes the backing field rather than the property, so the saved value is not written
        // back to PlayerSys during construction.
        isPlayMusic_ = PlayerSys.Instance.IsPlayMusic();
    }

    /// <summary>
    /// Only the first call builds the instance; later calls are ignored even if they pass different
    /// sources.
    /// </summary>
    public static void CreatAudioControl(AudioSource music, AudioSource sound) {
        if (Instance == null) {
            Instance = new AudioControl(music, sound);
        }
    }

    public MusicType GetNowMusicType() {
        return MusicTypeInst_;
    }

    /// <summary>
    /// For MusicType.None neither the type nor the clip changes, so the fade restarts on whichever
    /// clip was chosen last.
    /// </summary>
    public void PlayMusic(MusicType type, bool isLoop) {
        if (IsPlayMusic) {
            Music_.gameObject.SetActive(true);
            switch (type) {
            case MusicType.Login:
                MusicTypeInst_ = MusicType.Login;
                MusicClicp_ = LoginClicp_;
                break;
            case MusicType.Game:
                MusicTypeInst_ = MusicType.Game;
                MusicClicp_ = GameClicp_;
                break;
            }
            Music_.loop = isLoop;
            // Stopping the old fade first keeps two coroutines from stepping the same volume in
            // opposite directions.
            if (ChangeAudioTask != null && ChangeAudioTask.Running) {
                ChangeAudioTask.Stop();
            }

            ChangeAudioTask = new Task(ChangeAudio(Music_, MusicClicp_), Task.Type.Global, true);
        }
    }

    /// <summary>
    /// Fades the current clip out only when the requested one differs, then swaps the clip, starts
    /// playback if stopped and raises the volume back to 1; for the same clip it only raises the
    /// volume from its current level.
    /// </summary>
    IEnumerator ChangeAudio(AudioSource audioSource, AudioClip audio) {
        if (audioSource.clip != audio) {
            yield return ReduceVolume(audioSource);
        }

        // On first play there is no previous clip and ReduceVolume did nothing, so the volume is
        // dropped to 0 to make the new track fade in from silence.
        if (audioSource.clip == null) {
            audioSource.volume = 0;
        }
        audioSource.clip = audio;
        if (!Music_.isPlaying) {
            Music_.Play();
        }
        // Raising by 0.09 every 0.1 s from 0 gives 0.99 after 11 steps; the 12th step would pass
        // 1, so it is clamped, about 1.2 s in total.
        while (audioSource.volume < 1) {
            if (audioSource.volume + 0.09f > 1) {
                audioSource.volume = 1;
            } else {
                audioSource.volume += 0.09f;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Does nothing when no clip is set. Otherwise it ends with Stop, which is why ChangeAudio's
    /// isPlaying check then restarts playback on the new clip.
    /// </summary>
    IEnumerator ReduceVolume(AudioSource audioSource) {
        if (audioSource.clip != null) {
            while (audioSource.volume > 0) {
                if (audioSource.volume - 0.09f < 0) {
                    audioSource.volume = 0;
                } else {
                    audioSource.volume -= 0.09f;
                }
                yield return new WaitForSeconds(0.1f);
            }
            audioSource.Stop();
        }
    }

    /// <summary>
    /// Same as ReduceVolume with a 0.4 step: from full volume it goes 1, 0.6, 0.2, then is clamped
    /// to 0, three steps of 0.1 s.
    /// </summary>
    IEnumerator QuickReduceVolume(AudioSource audioSource) {
        if (audioSource.clip != null) {
            while (audioSource.volume > 0) {
                if (audioSource.volume - 0.4f < 0) {
                    audioSource.volume = 0;
                } else {
                    audioSource.volume -= 0.4f;
                }
                yield return new WaitForSeconds(0.1f);
            }
            audioSource.Stop();
        }
    }

    public void PauseMusic() {
        if (IsPlayMusic && Music_.isPlaying) {
            Music_.Pause();
        }
    }

    public void UnPauseMusic() {
        if (IsPlayMusic) {
            Music_.UnPause();
        }
    }

    /// <summary>
    /// Acts only while music is playing. The type reads None at once, although the fade-out still
    /// runs for about a second.
    /// </summary>
    public void StopMusic() {
        if (Music_.isPlaying) {
            if (ChangeAudioTask != null && ChangeAudioTask.Running) {
                ChangeAudioTask.Stop();
            }

            ChangeAudioTask = new Task(ReduceVolume(Music_), Task.Type.Global, true);
            MusicTypeInst_ = MusicType.None;
        }
    }

    public void QuickStopMusic() {
        if (Music_.isPlaying) {
            if (ChangeAudioTask != null && ChangeAudioTask.Running) {
                ChangeAudioTask.Stop();
            }

            ChangeAudioTask = new Task(QuickReduceVolume(Music_), Task.Type.Global, true);
            MusicTypeInst_ = MusicType.None;
        }
    }

    /// <summary>
    /// Plays an effect over any music through PlayOneShot. Nothing plays when IsPlayMusic is false.
    /// </summary>
    public void PlaySound(SounType type) {
        if (IsPlayMusic) {
            Sound_.gameObject.SetActive(true);
            switch (type) {
            case SounType.Start:
                SoundClip_ = StartClicp_;
                break;
            case SounType.Store:
                SoundClip_ = StoreClip_;
                break;
            case SounType.Level:
                SoundClip_ = LvelClip_;
                break;
            case SounType.Item:
                SoundClip_ = ItemClip_;
                break;
            case SounType.Upgrade:
                SoundClip_ = UpgradeClip_;
                break;
            case SounType.Win:
                SoundClip_ = WinClicp_;
                break;
            case SounType.Lose:
                SoundClip_ = LoseClicp_;
                break;
            case SounType.Unlock:
                SoundClip_ = UnlockClicp_;
                break;
            case SounType.Equip:
                SoundClip_ = EquipWeaponClip_;
                break;
            case SounType.BuyBomb:
                SoundClip_ = BuyBombClicp_;
                break;
            case SounType.Rage:
                SoundClip_ = RageClicp_;
                break;
            case SounType.GetGold:
                SoundClip_ = GetGoldClip_;
                break;
            case SounType.Poison:
                SoundClip_ = PoisonClip_;
                break;
            case SounType.Stone:
                SoundClip_ = StoneClip_;
                break;
            case SounType.BoxDead:
                SoundClip_ = BoxDead_;
                break;
            default:
                break;
            }

            // A clip that failed to load is null here, so a warning is logged and nothing plays.
            if (SoundClip_ == null) {
                Debugger.LogWarning("音效没有找到");
                return;
            }
            Sound_.PlayOneShot(SoundClip_);
        }
    }

    /// <summary>
    /// Plays the given clip as is, with no lookup and no null check of its own.
    /// </summary>
    public void PlaySound(AudioClip audioClip) {
        if (IsPlayMusic) {
            Sound_.gameObject.SetActive(true);
            Sound_.PlayOneShot(audioClip);
        }
    }
}
