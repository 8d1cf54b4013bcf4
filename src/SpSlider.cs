/// <summary>
/// Skill-point bar over a hero or enemy; the same two-layer bar as the hp bar.
/// GetComponentInChildren&lt;HpSlider&gt; also finds this bar, so the hp bar must come first in the unit's
/// children.
/// </summary>
public class SpSlider : HpSlider {
}
