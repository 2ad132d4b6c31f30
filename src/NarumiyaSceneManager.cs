/*
 * A puzzle stage is won only when two flags are set: the curtain flag when CurtainEvent first
 * shows the curtains and character, and the outlet flag when the TV screen's scale tween in
 * ConsentEvent finishes. Pressing start checks them half a second later and shows the result
 * image. After another second it reports a win or a loss to the stage finish manager.
 */
using UnityEngine;

public class NarumiyaSceneManager : MonoBehaviour {

	[SerializeField]public GameObject curtain1;
	[SerializeField]public GameObject curtain2;
	[SerializeField]public GameObject narumiya;
	[SerializeField]public GameObject consento;
	[SerializeField]public GameObject resultPanel;
	[SerializeField]public GameObject winImage;
	[SerializeField]public GameObject loseImage;

	private bool[] flagArray = new bool[2];

	// Use this for initialization
	void Start () 
	{
		SingletonMonoBehaviour<StageStartManager>.Instance.SetStageTitle ("成宮");
	}


	private void Win()
	{
        SingletonMonoBehaviour<StageFinishManager>.Instance.Init (true);
	}

	private void Lose()
	{
        SingletonMonoBehaviour<StageFinishManager>.Instance.Init (false);
	}

	public void CurtainEvent()
	{
		// Runs only while the character is still hidden, so repeat calls change nothing.
		if (!narumiya.activeSelf) {
			curtain1.SetActive (true);
			curtain2.SetActive (true);
			narumiya.SetActive (true);
			flagArray[0] = true;
		}
	}

	public void RemoteEvent(uTools.TweenShake tweenShake)
	{
		tweenShake.onFinished.RemoveAllListeners ();
		tweenShake.Play (true);
	}

	public void ConsentEvent(GameObject tvScreen)
	{
		uTools.TweenScale tweenScale = tvScreen.GetComponent<uTools.TweenScale> ();
		tweenScale.onFinished.RemoveAllListeners ();
		// The flag is set only when the shrink tween completes, not when the tap happens.
		tweenScale.onFinished.AddListener(()=>
		{
			tvScreen.SetActive(false);
			consento.SetActive(false);
			flagArray[1] = true;
		});
		tweenScale.Play (true);
	}

	public void StartButtonAction()
	{
		// ResultCheck, Win and Lose are called by name through Invoke, so renaming them breaks
		// these calls without a compile error.
		Invoke ("ResultCheck", 0.5f);
	}

	public void ResultCheck()
	{
		resultPanel.SetActive (true);
		if (flagArray [0] && flagArray [1]) {
			winImage.SetActive (true);
			Invoke ("Win", 1f);
		} else {
			loseImage.SetActive(true);
			Invoke ("Lose", 1f);
		}
	}
}
