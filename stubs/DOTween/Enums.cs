// Stand-in for the tween engine's option enums (DG.Tweening): Ease, LoopType, PathType, PathMode, RotateMode, AxisConstraint.
namespace DG.Tweening
{
    /// <summary>
    /// DOTween's Ease goes on past InOutBounce with the Flash eases and internal members, which
    /// this enum lacks.
    /// </summary>
    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InQuart,
        OutQuart,
        InOutQuart,
        InQuint,
        OutQuint,
        InOutQuint,
        InExpo,
        OutExpo,
        InOutExpo,
        InCirc,
        OutCirc,
        InOutCirc,
        InElastic,
        OutElastic,
        InOutElastic,
        InBack,
        OutBack,
        InOutBack,
        InBounce,
        OutBounce,
        InOutBounce
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public enum PathType
    {
        Linear,
        CatmullRom
    }

    public enum PathMode
    {
        Full3D
    }

    public enum RotateMode
    {
        Fast
    }

    public enum AxisConstraint
    {
        None = 0
    }
}
