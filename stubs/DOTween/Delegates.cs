// Stand-in for the tween engine's delegates (DG.Tweening): callbacks, value getters and setters.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T value);

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}
