// Plain stand-in for HOTween 1.x (Holoville.HOTween.Core): the callback type that
// TweenParms.OnStepComplete takes (callers pass method groups and a lambda).
// Holoville.HOTween.Plugins is only imported by the game, so it is declared empty.
namespace Holoville.HOTween.Core
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}

namespace Holoville.HOTween.Plugins
{
}
