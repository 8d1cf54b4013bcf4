// Plain stand-in for spine-unity 2.x (global namespace): the SkeletonRenderer and
// SkeletonAnimation components. Nothing is drawn; the skeleton is plain state, and each active,
// enabled SkeletonAnimation advances its AnimationState every frame on EngineLoop.Updaters by the
// scaled frame time times timeScale (0 freezes it). The model whose placeholder data
// (Resources/Spine/<model>.json) is used is skeletonDataName, or else the GameObject's name
// without "(Clone)".
using System.Collections.Generic;
using UnityEngine;

public class SkeletonRenderer : MonoBehaviour
{
    public string skeletonDataName;

    Spine.Skeleton _skeleton;

    public Spine.Skeleton skeleton
    {
        get
        {
            if (_skeleton == null)
                _skeleton = new Spine.Skeleton();
            return _skeleton;
        }
    }

    internal string ModelName
    {
        get
        {
            return string.IsNullOrEmpty(skeletonDataName) ? gameObject.name.Replace("(Clone)", "").Trim() : skeletonDataName;
        }
    }
}

public class SkeletonAnimation : SkeletonRenderer
{
    static readonly List<SkeletonAnimation> animations = new List<SkeletonAnimation>();

    public float timeScale = 1f;

    Spine.AnimationState _state;

    public Spine.AnimationState state
    {
        get
        {
            if (_state == null)
                _state = new Spine.AnimationState(() => Spine.SkeletonData.ForModel(ModelName));
            return _state;
        }
    }

    static SkeletonAnimation()
    {
        EngineLoop.Updaters += Tick;
    }

    void Awake()
    {
        animations.Add(this);
    }

    static void Tick(float deltaTime)
    {
        foreach (SkeletonAnimation a in animations.ToArray())
        {
            if (a == null)
                animations.Remove(a);
            else if (a.enabled && a.gameObject.activeInHierarchy)
                a.state.Update(deltaTime * a.timeScale);
        }
    }
}
