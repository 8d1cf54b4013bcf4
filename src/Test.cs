using UnityEngine;
using cn.bmob.io;
using cn.bmob.exception;
using cn.bmob.response;
/// <summary>
/// Fires a server timestamp request at start; the callback ignores both the response and the
/// exception.
/// </summary>
public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
		ServerManager.bmobUnity.Timestamp (delegate (TimeStampCallbackData response, BmobException exception) {
		});
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
