using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirm dialog, opened from the "PromptView" prefab. Its OK and cancel buttons close it and then
/// call back with the choice and the data given to promptTo, so a callback may open the next prompt.
/// Without cancelText only the OK button is shown.
/// </summary>
public class PromptView : MonoBehaviour
{
    public delegate void promptCallBack(bool isSure, object data);

    public Text titleText;
    public Text contentText;
    public Text okText;
    public Text cancelText;
    public GameObject cancelButton;

    promptCallBack callBack;
    object data;

    public static void promptTo(string title, string content, string okText, string cancelText = null, promptCallBack callBack = null, object data = null)
    {
        PromptView view = ObjectBuffer.CloneObject("PromptView").GetComponent<PromptView>();
        view.titleText.text = title;
        view.contentText.text = content;
        view.okText.text = okText;
        view.cancelButton.SetActive(cancelText != null);
        if (cancelText != null)
        {
            view.cancelText.text = cancelText;
        }
        view.callBack = callBack;
        view.data = data;
    }

    public void OkButton()
    {
        Choose(true);
    }

    public void CancelButton()
    {
        Choose(false);
    }

    void Choose(bool isSure)
    {
        Destroy(gameObject);
        if (callBack != null)
        {
            callBack(isSure, data);
        }
    }
}
