using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows on an image the sprite mapped to each state of the UIStateButton beside it. The mapping
/// may be changed at run time (to show a locked look whatever the state); RevertMapper brings back
/// the mapping the button started with.
/// </summary>
public class UIStateButtonSpriteSwapEffect : UIStateButtonEffect
{
    [Serializable]
    public class SpriteStateMap
    {
        public Sprite normal;
        public Sprite highlight;
        public Sprite pressed;
        public Sprite disabled;

        public SpriteStateMap Clone()
        {
            return (SpriteStateMap)MemberwiseClone();
        }

        public void CopyFrom(SpriteStateMap other)
        {
            normal = other.normal;
            highlight = other.highlight;
            pressed = other.pressed;
            disabled = other.disabled;
        }

        public Sprite Get(UIStateButton.STATE state)
        {
            switch (state)
            {
                case UIStateButton.STATE.HIGHLIGHT:
                    return highlight;
                case UIStateButton.STATE.PRESSED:
                    return pressed;
                case UIStateButton.STATE.DISABLE:
                    return disabled;
                default:
                    return normal;
            }
        }
    }

    /// <summary>
    /// The image the sprites go on; the one on this object when unset.
    /// </summary>
    [SerializeField]
    private Image target;

    public SpriteStateMap stateMap = new SpriteStateMap();

    private SpriteStateMap originalMap;

    protected override void Awake()
    {
        KeepOriginalMapper();
        base.Awake();
    }

    /// <summary>
    /// Brings back the mapping the effect started with and shows the current state with it.
    /// </summary>
    public void RevertMapper()
    {
        KeepOriginalMapper();
        stateMap.CopyFrom(originalMap);
        ApplyCurrentState();
    }

    protected override void OnStateChanged(UIStateButton.STATE state)
    {
        Image image = GetTarget();
        if (image == null || stateMap == null)
        {
            return;
        }

        Sprite sprite = stateMap.Get(state);
        // A state without a sprite of its own shows the normal one.
        image.sprite = sprite != null ? sprite : stateMap.normal;
    }

    private void KeepOriginalMapper()
    {
        if (originalMap != null)
        {
            return;
        }
        if (stateMap == null)
        {
            stateMap = new SpriteStateMap();
        }
        originalMap = stateMap.Clone();
    }

    private Image GetTarget()
    {
        if (target == null)
        {
            target = GetComponent<Image>();
        }
        return target;
    }
}
