/*
 * Plays one-shot effects on mainSoundAudioSource and background music on the AudioSource attached
 * to this object, both governed by the music and sound flags kept in save data. Music changes run
 * as a coroutine that sets the quiet and loud flags, and Update turns those flags into a volume
 * ramp. The Turn and Toggle methods save a flag and call the matching Refresh, which updates the
 * options panel and, for music, sets the volume.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : GameClass
{
  /// <summary>
  /// Music source, fetched in Awake; sound effects go through mainSoundAudioSource instead.
  /// </summary>
  private AudioSource mainAudioSource;
  public AudioSource mainSoundAudioSource;
  public AudioClip buttonSound;
  public AudioClip buildSound;
  public AudioClip purchaseSound;
  public AudioClip gemsSound;
  public AudioClip tapSound;
  public AudioClip staffSound;
  public AudioClip swordSound;
  public AudioClip bowSound;
  public AudioClip coinSound;
  /// <summary>
  /// Set by ChangeMusicIEnumerator and read by Update: quiet lowers the music volume and loud
  /// raises it, and quiet wins if both are set.
  /// </summary>
  bool quiet;
  bool loud;

  public void ColletCoinSound()
  {
    PlaySoundSpecific(mainSoundAudioSource, coinSound);
  }

  public void PlayAttackSound(WeaponType weaponType)
  {
    // None shares the sword sound; any other weapon type plays nothing.
    if (weaponType == WeaponType.None | weaponType == WeaponType.Sword)
    {
      PlaySoundSpecific(mainSoundAudioSource, swordSound);
    }
    else if (weaponType == WeaponType.Staff)
    {
      PlaySoundSpecific(mainSoundAudioSource, staffSound);
    }
    else if (weaponType == WeaponType.Bow)
    {
      PlaySoundSpecific(mainSoundAudioSource, bowSound);
    }
  }

  public void PlayBuildSound()
  {
    PlaySoundSpecific(mainSoundAudioSource, buildSound);
  }

  public void PlayPurchaseSound()
  {
    PlaySoundSpecific(mainSoundAudioSource, purchaseSound);
  }

  public void PlayButtonSound()
  {
    TapSoundToPlay(mainSoundAudioSource, buttonSound);
  }

  public void PlayGemsSound()
  {
    PlaySoundSpecific(mainSoundAudioSource, gemsSound);
  }

  public void PlayTapSound()
  {
    PlaySoundSpecific(mainSoundAudioSource, tapSound);
  }

  void Awake()
  {
    mainAudioSource = GetComponent<AudioSource>();
  }

  void Start()
  {
    // ChangeMusic runs first, so its coroutine has already set quiet by the time RefreshMusic sets
    // the volume to 0.6. Update then lowers it by about 0.5 during the half-second wait before
    // raising it again.
    ChangeMusic();
    RefreshSound();
    RefreshMusic();
  }

  /// <summary>
  /// Fades the music source out, changes the clip after half a second, then fades it back up for
  /// half a second. If the location has no clip, the previous one plays again.
  /// </summary>
  IEnumerator ChangeMusicIEnumerator()
  {
    quiet = true;
    loud = false;
    yield return new WaitForSeconds(0.5f);
    if (GetLocation().locationClip != null)
    {
      mainAudioSource.clip = GetLocation().locationClip;
    }

    mainAudioSource.Play();
    quiet = false;
    loud = true;
    yield return new WaitForSeconds(0.5f);
    loud = false;
  }

  public void ChangeMusic()
  {
    StartCoroutine(ChangeMusicIEnumerator());
  }

  public void TapSoundToPlay(AudioSource newAudioSource, AudioClip musicToPlay)
  {
    if (musicToPlay == null)
    {
      return;
    }

    if (newAudioSource != null && newAudioSource.enabled && !AudioListener.pause)
    {
      newAudioSource.PlayOneShot(musicToPlay);
      // With sound off the clip still starts but at volume 0. The level stays set on the shared
      // source, so button sounds at 0.4 and other effects at 1 keep overwriting each other's
      // setting.
      if (IsSoundOn())
      {
        newAudioSource.volume = 0.4f;
      }
      else
      {
        newAudioSource.volume = 0f;
      }
    }
  }

  private void Update()
  {
    // Volume changes by one unit per second of frame time. Rising also needs music on and stops at
    // 1, and because loud lasts only half a second, a ramp starting from 0 gains about 0.5.
    if (quiet)
    {
      if (mainAudioSource.volume > 0)
      {
        mainAudioSource.volume -= Time.deltaTime;
      }
    }
    else if (loud && IsMusicOn() && mainAudioSource.volume < 1)
    {
      mainAudioSource.volume += Time.deltaTime;
    }
  }



  public void PlaySoundSpecific(AudioSource newAudioSource, AudioClip musicToPlay)
  {
    if (musicToPlay == null)
    {
      return;
    }
    if (newAudioSource != null && newAudioSource.enabled && !AudioListener.pause)
    {
      newAudioSource.PlayOneShot(musicToPlay);
      if (IsSoundOn())
      {
        newAudioSource.volume = 1f;
      }
      else
      {
        newAudioSource.volume = 0f;
      }
    }
  }

  public void PlaySound(AudioSource newAudioSource, AudioClip[] musicToPlay)
  {
    if (musicToPlay == null)
    {
      return;
    }
    if (musicToPlay.Length <= 0)
    {
      return;
    }
    // Unity's integer Random.Range excludes its upper bound, so any index from 0 to Length - 1 can
    // be picked.
    PlaySoundSpecific(newAudioSource, musicToPlay[Random.Range(0, musicToPlay.Length)]);
  }

  void OnApplicationPause(bool pauseStatus)
  {
    // A value of false means the app is resuming, so the saved flags are applied again.
    if (pauseStatus == false)
    {
      RefreshSound();
      RefreshMusic();
    }
  }

  public void ToggleMusic()
  {
    if (IsMusicOn())
    {
      //Off
      TurnMusicOff();
    }
    else
    {
      //On
      TurnMusicOn();
    }
  }

  public bool IsMusicOn()
  {
    // Only a stored 1 means on; any other value counts as off.
    if (GetSaveManager().GetSaveData("music") == 1)
    {
      return true;
    }
    return false;
  }

  public void TurnMusicOn()
  {
    GetSaveManager().SaveData("music", 1);
    RefreshMusic();
  }

  public void TurnMusicOff()
  {
    GetSaveManager().SaveData("music", 0);
    RefreshMusic();
  }

  public void RefreshMusic()
  {
    if (IsMusicOn())
    {
      // Music plays at 0.6 when on; off is volume 0, not a stopped clip.
      mainAudioSource.volume = 0.6f;
    }
    else
    {
      mainAudioSource.volume = 0f;
    }
    GetUIManager().coreUI.optionsUI.UpdatePanel();
  }

  public void ToggleSound()
  {
    if (IsSoundOn())
    {
      //Off
      TurnSoundOff();
    }
    else
    {
      //On
      TurnSoundOn();
    }
  }

  public bool IsSoundOn()
  {
    if (GetSaveManager().GetSaveData("sound") == 1)
    {
      return true;
    }
    return false;
  }

  public void TurnSoundOn()
  {
    GetSaveManager().SaveData("sound", 1);
    RefreshSound();
  }

  public void TurnSoundOff()
  {
    GetSaveManager().SaveData("sound", 0);
    RefreshSound();
  }

  /// <summary>
  /// Effect volume is applied on each play, so switching sound only needs the options panel
  /// refreshed.
  /// </summary>
  public void RefreshSound()
  {
    GetUIManager().coreUI.optionsUI.UpdatePanel();
  }
}
