using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Inventory slot that can be dragged onto a holder (DroppableScript). The holder sets
/// isDropComplete when it takes the item; the slot then empties when the drag ends.
/// </summary>
public class DraggableScript : MonoBehaviour, IEndDragHandler
{
	public bool isIngredient;
	public bool canReceiveIngredience;
	public bool isDropComplete;

	public void OnEndDrag (PointerEventData data) {
		if (!isDropComplete) {
			return;
		}
		// The item went into a holder: the slot empties as HolderAction empties a holder.
		GetComponent<RawImage>().texture = null;
		GetComponent<RawImage>().color = new Color(255, 255, 255, 0);
		ResetProperties();
		isDropComplete = false;
	}

	public void ResetProperties()
	{
		isIngredient = false;
		canReceiveIngredience = false;
	}
}
