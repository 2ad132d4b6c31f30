/*
 * Moves a UI object with the pointer and returns it to where the drag began. While the towel flag
 * is set, hitting the same object named "yogore" twice hides that dirt, calls the game manager and
 * snaps the towel back.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ToyotagiinDragControlManager : MonoBehaviour,IDragHandler ,IEndDragHandler , IBeginDragHandler{

	private Vector3 _worldPosition;
	int _collisionCount;
	GameObject _collisionYogore;
	public bool _isTaoru;

	public void OnBeginDrag (PointerEventData pointerEventData) {
		// Both OnEndDrag and a finished wipe return the object to this saved point.
		_worldPosition = gameObject.transform.position;
	}

	public void OnDrag (PointerEventData pointerEventData) {
		transform.position = pointerEventData.position;
	}

	public void OnEndDrag (PointerEventData pointerEventData) {
	    gameObject.transform.position = _worldPosition;
	}
	    

	private void OnTriggerEnter2D(Collider2D other) {
		Debug.Log (gameObject.name);
		if (_isTaoru && other.gameObject.name == "yogore") {
			// Hitting a different dirt object resets the count, so the two hits must land on the
			// same one.
			if (other.gameObject != _collisionYogore) {
				_collisionYogore = other.gameObject;
				_collisionCount = 0;
			}
			_collisionCount++;
			// Only a towel touching dirt counts, and the count starts again on another dirt.
			if (_collisionCount >= 2) {//２回あたったら消えたい
				SingletonMonoBehaviour<ToyotagiinGameManager>.Instance.SleepMusicGetAction ();
				other.gameObject.SetActive (false);
				gameObject.transform.position = _worldPosition;
			}
		}
	}
}
