/*
 * Syncs the options tab with the platform and the settings. It shows the holders that suit the
 * current platform, then swaps the music, sound and boss icons to match the sound manager and the
 * game mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsUI : UITab
{
    public Sprite soundOn, soundOff;
    public Sprite musicOn, musicOff;
    public Image sound, music;
    public Image boss;
    public Transform iOSHolder, androidHolder, rankHolder;
    public Sprite goodBoss, evilBoss;

    public override void UpdatePanel()
    {
        // Android builds never show the iOS holder, and among them only non-Amazon builds show the
        // Android and rank holders.
        if (IsInAndroidMode())
        {
            iOSHolder.gameObject.SetActive(false);
            if (IsAmazonBuild())
            {
                rankHolder.gameObject.SetActive(false);
                androidHolder.gameObject.SetActive(false);
            }
            else
            {
                androidHolder.gameObject.SetActive(true);
                rankHolder.gameObject.SetActive(true);
            }
        }
        else
        {
            // Outside Android mode the iOS and rank holders show and the Android holder hides.
            iOSHolder.gameObject.SetActive(true);
            androidHolder.gameObject.SetActive(false);
            rankHolder.gameObject.SetActive(true);
        }

        if (GetSoundManager().IsMusicOn())
        {
            music.sprite = musicOn;
        }
        else
        {
            music.sprite = musicOff;
        }

        if (GetSoundManager().IsSoundOn())
        {
            sound.sprite = soundOn;
        }
        else
        {
            sound.sprite = soundOff;
        }

        if (GetGameManager().IsInVillainMode())
        {
            boss.sprite = evilBoss;
        }
        else
        {
            boss.sprite = goodBoss;
        }
    }
}
