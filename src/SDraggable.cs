using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Item dragged onto the pedestal (SDroppable) in the stalker stage. It follows the pointer and goes
/// back to its place when the drag ends; SDroppable sets isDropComplete when it takes the item.
/// </summary>
public class SDraggable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public bool isDropComplete;

	private Vector3 _worldPosition;

	public void OnBeginDrag(PointerEventData pointerEventData)
	{
		_worldPosition = gameObject.transform.position;
	}

	public void OnDrag(PointerEventData pointerEventData)
	{
		gameObject.transform.position = pointerEventData.position;
	}

	public void OnEndDrag(PointerEventData pointerEventData)
	{
		gameObject.transform.position = _worldPosition;
	}
}
