/*
 * Raises onClick when this object's collider is clicked, if a handler is set.
 */
using UnityEngine;
using System;

public class TreasureSelectTrigger : MonoBehaviour {
	[HideInInspector]
	public Action onClick;

	void OnMouseDown(){
		if(onClick != null){
			onClick.Invoke();
		}
	}


}
