using UnityEngine;

/// <summary>
/// Whether a panel may be shown, or has already been shown.
/// </summary>
public enum ShowPanelRuleStatus{
	NotReachCondition,//不满足条件
	CanShow,//可以显示
	HasShow//已经显示
}
