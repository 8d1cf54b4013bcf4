/// <summary>
/// Experience bar over a hero, shown after a victory; the same bar as the hp bar.
/// GetComponentInChildren&lt;HpSlider&gt; also finds this bar, so the hp bar must come first in the hero's
/// children.
/// </summary>
public class ExpSlider : HpSlider {
}
