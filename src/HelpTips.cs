/*
 * Shows or hides the Infinity and Xunbao help panels when SmallTipsManager raises its show-help
 * event, and gives buttons direct close methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpTips : MonoBehaviour
{
		public  GameObject InfinityHelp;
		public  GameObject XunbaoHelp;
		void OnEnable ()
		{
				// Subscribed only while enabled and removed in OnDisable, so a disabled object
				// ignores help events.
				SmallTipsManager._showHelpGroup += new SmallTipsManager.ShowHelpGroup (Handle_showHelpTips);
		}
	
		void OnDisable ()
		{
				SmallTipsManager._showHelpGroup  -= Handle_showHelpTips;
		}
	
		void Handle_showHelpTips (HelpType _type,bool isOpen)
		{
		     // Any other HelpType value is ignored.
		     if (_type == HelpType.Infinity)
					{
						if(isOpen)
						InfinityHelp.SetActive(true);
						else
						InfinityHelp.SetActive(false);
					}
						
				else if (_type == HelpType.Xunbao)
					{
						if(isOpen)
						XunbaoHelp.SetActive(true);
						else
						XunbaoHelp.SetActive(false);
					}
		}
		
		  public void closeInfinityHelp()
		  {
						InfinityHelp.SetActive(false);
		  }
					
      public void closeXunbaoyHelp()
		  {
						XunbaoHelp.SetActive(false);
		  }
}
