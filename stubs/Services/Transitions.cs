// Stand-in for the screen-transitions asset the game uses: the transitions hold their colour, texture
// and mask, and their state (covered or revealed); nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace FlipWebApps.BeautifulTransitions.Scripts.Transitions
{
    public class TransitionConfig
    {
        public Color Color = Color.white;
        public Texture Texture;
        public Texture MaskTexture;
        public float Duration = 0.5f;
    }

    public class TransitionBase : MonoBehaviour
    {
        public TransitionConfig InConfig = new TransitionConfig();
        public TransitionConfig OutConfig = new TransitionConfig();
        public bool covered;

        public void InitTransitionOut() => covered = false;
        public void TransitionOut() => covered = true;
        public void TransitionIn() => covered = false;
    }

    public static class TransitionHelper
    {
        /// <summary>The longest out time of the transitions given.</summary>
        public static float GetTransitionOutTime(List<TransitionBase> transitions)
        {
            float time = 0;
            foreach (TransitionBase t in transitions) time = Mathf.Max(time, t.OutConfig.Duration);
            return time;
        }
    }
}

namespace FlipWebApps.BeautifulTransitions.Scripts.Transitions.Camera
{
    public class FadeCamera : TransitionBase { }
    public class WipeCamera : TransitionBase { }
}

namespace FlipWebApps.BeautifulTransitions.Scripts.Transitions.Screen
{
    public class FadeScreen : TransitionBase { }
    public class WipeScreen : TransitionBase { }
}
