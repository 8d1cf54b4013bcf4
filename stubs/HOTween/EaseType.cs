// Plain stand-in for HOTween 1.x (Holoville.HOTween): the ease and loop kinds the game uses.
namespace Holoville.HOTween
{
    public enum EaseType
    {
        Linear,
        EaseInSine,
        EaseOutSine,
        EaseInQuad,
        EaseOutQuad,
        EaseOutQuint,
        EaseInBack,
        EaseOutBack,
        EaseOutBounce
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }
}
