// Plain stand-in for 2D Toolkit (tk2d, global namespace): sprite components as plain state
// (nothing is drawn). TargetIcon sets and tweens a sliced sprite's color and dimensions.
using UnityEngine;

public class tk2dSlicedSprite : MonoBehaviour
{
    public Color color = Color.white;
    public Vector2 dimensions = new Vector2(1f, 1f);
}

/// <summary>Needed only by src/tk2dRuntime/ISpriteCollectionForceBuild.cs.</summary>
public class tk2dSpriteCollectionData : MonoBehaviour
{
}
