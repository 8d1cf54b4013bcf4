/*
 * Unlocks and highlights this shop button once lastLevel is cleared. Otherwise it dims the button
 * to half alpha and, unless the tutorial is cancelled, disables it. The check runs at Start and
 * again shortly after the difficulty panel closes.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public class EquipShopButton : MonoBehaviour
{

		public LevelButton lastLevel;
		public Transform glow;

		public Image image1;

		void OnEnable ()
		{
				MenuManager._difficulty += new MenuManager.DifficultyHandler (Handle_difficulty);
		}
	
		void Handle_difficulty (bool isOpen)
		{
				if (!isOpen)
						this.Invoke ("Start", 0.01f);
		}
	
		void OnDisable ()
		{
				MenuManager._difficulty -= Handle_difficulty;
		}
	
		void Start ()
		{
				if (lastLevel) {
						if (lastLevel.infos.IsClear ()) {
								Color color = Color.white;
								color.a = 1;
								GetComponent<Image> ().color = color;
								glow.gameObject.SetActive (true);
								glow.transform.localScale = Vector3.one * 1.2f;
								// Killing first keeps repeated Start calls from stacking glow
								// tweens; Loops(-1, Yoyo) pulses the scale between 1.2 and 1.5
								// without end.
								HOTween.Kill (glow);
								HOTween.To (glow, 1, new TweenParms ().Prop ("localScale", Vector3.one * 1.5f).Loops (-1, LoopType.Yoyo));
								GetComponent<Button> ().enabled = true;
						} else {
								Color color = Color.white;
								color.a = 0.5f;
								GetComponent<Image> ().color = color;
								glow.gameObject.SetActive (false);
								if (!SlashTools.cancelTutorial)
										GetComponent<Button> ().enabled = false;
						}
				}


		
		}
}
