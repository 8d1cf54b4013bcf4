/*
 * Declares a delegate that takes a SkeletonRenderer, and an interface with three events of that
 * delegate type plus LateUpdate.
 */
using UnityEngine;


public delegate void UpdateBonesDelegate (SkeletonRenderer skeletonRenderer);


public interface ISkeletonAnimation {
	
	event UpdateBonesDelegate UpdateLocal;
	event UpdateBonesDelegate UpdateWorld;
	event UpdateBonesDelegate UpdateComplete;

	void LateUpdate();
}
