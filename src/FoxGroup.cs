using UnityEngine;

public class FoxGroup : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Starts above the visible area and slides down at 100 units per second once active.
		transform.localPosition = new Vector3(0,1100,0);
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 moving = transform.localPosition;
		moving.y -= Time.deltaTime * 100f;
		transform.localPosition = moving;
	}
}
