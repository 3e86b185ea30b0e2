/*
 * Plays a screen transition out and back in, using either a fade or one of several wipe masks,
 * with an overlay texture chosen by game mode. Play picks the effect and the extra delay.
 * PlayInternal then writes the color, overlay texture and wipe mask into the in and out configs of
 * all four transition components. It runs the out transition, waits for its length plus the delay,
 * and runs the in transition. The _effect, _showTexture and _color fields carry these choices
 * between calls.
 */
using FlipWebApps.BeautifulTransitions.Scripts.Transitions;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions.Camera;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions.Screen;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Transitioner : GameClass
{
    public FadeCamera FadeCamera;
	public FadeScreen FadeScreen;
	public WipeCamera WipeCamera;
	public WipeScreen WipeScreen;

    public Texture2D[] goodTextures;
    public Texture2D[] evilTextures;
    public Texture2D battleTexture;

    /// <summary>
    /// 0 means fade. A value n above 0 selects WipeTextures[n - 1].
    /// </summary>
    private int _effect = 0;
	private bool _showTexture = true;
	private Color _color = Color.white;

    public Texture2D[] WipeTextures;

    public void SetEffect(int effect)
	{
        _effect = effect;
	}

    private void SetColor(Color color)
    {
        _color = color;
        WipeCamera.InConfig.Color = _color;
        WipeCamera.OutConfig.Color = _color;
        WipeScreen.InConfig.Color = _color;
        WipeScreen.OutConfig.Color = _color;

        FadeCamera.InConfig.Color = _color;
        FadeCamera.OutConfig.Color = _color;
        FadeScreen.InConfig.Color = _color;
        FadeScreen.OutConfig.Color = _color;
    }

    /// <summary>
    /// A random good texture is the default. Boss mode, then battle mode, then villain mode
    /// override it, in that order of priority. With showTexture false, every config gets a null
    /// texture instead. Each call draws a new random texture.
    /// </summary>
    public void SetShowTexture(bool showTexture)
    {
        _showTexture = showTexture;

        Texture2D transitionTexture = goodTextures[Random.Range(0,goodTextures.Length)];

        //Battle Transitions
        if (GetGameManager().IsInBossMode())
        {
            transitionTexture = battleTexture;
        }
        else if (GetLevelManager().IsInBattleMode())
        {
            transitionTexture = battleTexture;
        }
        else if (InVillainMode())
        {
            transitionTexture = evilTextures[Random.Range(0, evilTextures.Length)];
        }

        Texture2D shownTexture = _showTexture ? transitionTexture : null;

        WipeCamera.InConfig.Texture = shownTexture;
        WipeCamera.OutConfig.Texture = shownTexture;
        WipeScreen.InConfig.Texture = shownTexture;
        WipeScreen.OutConfig.Texture = shownTexture;

        FadeCamera.InConfig.Texture = shownTexture;
        FadeCamera.OutConfig.Texture = shownTexture;
        FadeScreen.InConfig.Texture = shownTexture;
        FadeScreen.OutConfig.Texture = shownTexture;
    }

    public void SetWipeTexture()
    {
        // The guard leaves the mask unchanged for the fade effect 0 and for any effect past the
        // end of WipeTextures.
        if (_effect > 0 && _effect - 1 < WipeTextures.Length)
        {
            Texture2D texture = WipeTextures[_effect - 1];
            WipeCamera.InConfig.MaskTexture = texture;
            WipeCamera.OutConfig.MaskTexture = texture;
            WipeScreen.InConfig.MaskTexture = texture;
            WipeScreen.OutConfig.MaskTexture = texture;
        }
    }
	
	public void Play()
    {
        SetShowTexture(_showTexture);
        SetColor(_color);

        float extraDelay = 0;

        //Longer transition for battle.
        if (GetLevelManager().IsInBattleMode())
        {
            extraDelay = 2;
        }

        //Get a random wipe texture
        SetEffect(Random.Range(1, WipeTextures.Length + 1));

        if (GetLevelManager().IsInBattleMode())
        {
            SetEffect(0);
        }

        // Battle mode forced effect 0 just above, so battles always fade and wait 2 extra seconds.
        if (_effect == 0)
        {
            StartCoroutine(PlayInternal(FadeScreen, extraDelay));
        }
        else
        {
            StartCoroutine(PlayInternal(WipeScreen, extraDelay));
        }
	}
	
	public IEnumerator PlayInternal(TransitionBase transitionBase, float extraTime)
	{
        SetColor(_color);
        SetShowTexture(_showTexture);
        SetWipeTexture();

        // The wait uses the out transition's own length, so the in transition starts once the
        // screen is covered, after extraTime more.
        float transitionTime = TransitionHelper.GetTransitionOutTime(new List<TransitionBase> { transitionBase });
		transitionBase.InitTransitionOut ();
        transitionBase.TransitionOut ();
		yield return new WaitForSeconds(transitionTime + extraTime);
        transitionBase.TransitionIn ();
    }
}
