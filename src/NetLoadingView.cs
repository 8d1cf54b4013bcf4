/*
 * Shows a network loading overlay or a no-network dialog through a static event that each enabled
 * instance joins in OnEnable and leaves in OnDisable. showNetLoading raises the event, and the
 * handler toggles the objects inside viewGroup. Closing the dialog hides the view and reloads the
 * "Start" level.
 */
using UnityEngine;

public class NetLoadingView : MonoBehaviour {

	private delegate void showNetLoadingView(bool isShow,bool isShowNotNetDialog);
	private static event showNetLoadingView _showNetLoadingView;
	public GameObject viewGroup;
	public GameObject loading;
	public GameObject notNetDialog;
	void OnEnable () {
		_showNetLoadingView += handler_ShowNetLoading;
	}
	
	void OnDisable () {
		_showNetLoadingView -= handler_ShowNetLoading;
	}

	/// <summary>
	/// With no enabled subscriber nothing happens, not even the showSmallTipCamera call.
	/// </summary>
	public static void showNetLoading(bool isShow,bool isShowNotNetDialog = false){
		if(_showNetLoadingView != null){
			UIController.Instance.showSmallTipCamera();
			_showNetLoadingView(isShow,isShowNotNetDialog);
		}
	}

	public void handler_ShowNetLoading(bool isShow,bool isShowNotNetDialog){

		if(isShow){
			loading.SetActive(true);
			notNetDialog.SetActive(false);
			viewGroup.SetActive(true);
		}else {
			// Only read when isShow is false; false here hides the whole view.
			if(isShowNotNetDialog){
				viewGroup.SetActive(true);
				notNetDialog.SetActive(true);
				loading.SetActive(false);

				// Raycast blocking is turned on here and turned off again in closeNotNetDialog.
				CanvasGroup canvasGroup = transform.parent.GetComponent<CanvasGroup>();
				if(canvasGroup != null){
					canvasGroup.blocksRaycasts = true;
				}
				
			}else{
				viewGroup.SetActive(false);
			}
		}

	}

	public void closeNotNetDialog(){
		viewGroup.SetActive(false);
		CanvasGroup canvasGroup = transform.parent.GetComponent<CanvasGroup>();
		if(canvasGroup != null){
			canvasGroup.blocksRaycasts = false;
		}
		TactilePlayerData.CloseAutoSave(true);
		LoadingManager.LoadingLevel("Start");
	}
}
