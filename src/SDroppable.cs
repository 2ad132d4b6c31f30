/*
 * Accepts a drop only from an object that has SDraggable, and only while this slot's child
 * RawImage has no texture. It copies the dragged texture into the slot, marks that drag complete
 * and starts this object's StopperScript timer for 10 seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SDroppable : 
	MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
	// ドロップした時に行う処理
	public void OnDrop(PointerEventData data)
	{
		if (data.pointerDrag != null)
		{
			// Objects without SDraggable are ignored, so other dragged UI cannot fill the slot.
			var draggableScript = data.pointerDrag.GetComponent<SDraggable>();

			// ドロップ座標に素材がない場合はドロップを許可する
			if (draggableScript != null 
				&& GetComponentInChildren<RawImage>().texture == null)
			{
				// ドロップした素材の情報を取得
				GetComponentInChildren<RawImage>().texture = 
					data.pointerDrag.GetComponent<RawImage>().texture;
				GetComponentInChildren<RawImage>().color = new Color(255, 255, 255, 255);
				
				// 次のドラッグを許可する
				draggableScript.isDropComplete = true;
				
				// ピンクの台座を10秒表示
				GetComponent<StopperScript>().MakeActive(10.0f);
			}
		}
	}

	// カーソルが乗ったとき
	public void OnPointerEnter(PointerEventData data) { }

	// カーソルが出たとき
	public void OnPointerExit(PointerEventData data) { }
}
