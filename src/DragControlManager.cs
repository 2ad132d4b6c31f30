/*
 * Lets a UI object be dragged under the pointer and snap back to its starting point on release.
 * While it is being dragged, certain pairs of object names touching each other change event bits
 * on the scene manager singleton, turning one held item into another.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class DragControlManager : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {

	private Vector3 _worldPosition;

	public void OnBeginDrag (PointerEventData pointerEventData) {
		_worldPosition = gameObject.transform.position; //  ドラッグしはじめる時に自分の座標を覚えとく
	}

	public void OnDrag (PointerEventData pointerEventData) {
		gameObject.transform.position = pointerEventData.position; // ドラッグされている間は、マウスの座標に自分を移動させる
	}

	public void OnEndDrag (PointerEventData pointerEventData) {
		gameObject.transform.position = _worldPosition; //  ドラッグ終了時に、自分の座標を開始時点に戻す

	}
	/// <summary>
	/// Both checks match on GameObject names, so renaming either object in the scene stops that
	/// combination from firing.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
        // Clearing uses AND with the inverted mask, so only the two GET bits drop and every other
        // bit is kept; then the stick bit is set, so hammer and houki become one stick.
        if(this.name == "hammer" && other.gameObject.name == "houki")
        {
            SingletonMonoBehaviour<HukuyamaSceneManager>.Instance.AndEventBit(~(uint)HukuyamaSceneManager.EVENT_BIT.GET_HAMMER); // 部屋図鑑のいす状態を解除
            SingletonMonoBehaviour<HukuyamaSceneManager>.Instance.AndEventBit(~(uint)HukuyamaSceneManager.EVENT_BIT.GET_HOUKI); // 世界図鑑のハンマー状態を解除
            SingletonMonoBehaviour<HukuyamaSceneManager>.Instance.OrEventBit((uint)HukuyamaSceneManager.EVENT_BIT.GET_HOUKI_STICK); // 世界図鑑のハンマーの座り状態を有効
        }

        // The stick is consumed here: its own bit is cleared and the time-limit-stop bit is set.
        if (this.name == "houki_stick" && other.gameObject.name == "timeChara")
        {
            SingletonMonoBehaviour<HukuyamaSceneManager>.Instance.AndEventBit(~(uint)HukuyamaSceneManager.EVENT_BIT.GET_HOUKI_STICK); // 世界図鑑のハンマーの座り状態を解除
            SingletonMonoBehaviour<HukuyamaSceneManager>.Instance.OrEventBit((uint)HukuyamaSceneManager.EVENT_BIT.SET_TIME_LIMIT_STOP); // 世界写の局時間キャラ状態を有効
        }
    }
}
