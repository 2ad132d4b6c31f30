/*
 * A clickable win/lose overlay shared through a cached static lookup. ShowResult brings it to the
 * front, shows one image and makes the caller's action the panel's only click handler.
 * DismissEvent hides both images and sends the panel to the back. The panel never closes itself,
 * so the action must call DismissEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultPanel : MonoBehaviour {

	[SerializeField]public GameObject winImage;
	[SerializeField]public GameObject loseImage;
	private static ResultPanel resultPanel;

	private void ResetImages()
	{
		winImage.SetActive (false);
		loseImage.SetActive (false);
	}

	public void DismissEvent()
	{
		ResetImages ();
		gameObject.transform.SetAsFirstSibling ();
	}

	public void ShowResult(bool isWin, UnityEngine.Events.UnityAction closeEvent)
	{
		// Hiding both images first means the panel never shows win and lose together.
		ResetImages ();
		gameObject.transform.SetAsLastSibling ();
		// Requires a Button on this same object.
		gameObject.GetComponent<Button> ().onClick.RemoveAllListeners ();
		gameObject.GetComponent<Button> ().onClick.AddListener (closeEvent);
		if (isWin) {
			winImage.SetActive (true);
		} else {
			loseImage.SetActive (true);
		}
	}

	public static ResultPanel instance
	{
		get
		{
			if (!resultPanel)
			{
				resultPanel= FindObjectOfType(typeof(ResultPanel)) as ResultPanel;

				if (!resultPanel)
					Debug.LogError("Here is something wrong. there is must be one instance in hierarchy");
			}

			return resultPanel;
		}
	}

	// Use this for initialization
	void Start () {
		gameObject.transform.SetAsFirstSibling();
	}

}
