/*
 * Handles items dropped onto a UI slot from a DraggableScript. An empty slot, one whose own
 * RawImage has no texture, takes the first non-ingredient item dropped on it and copies that
 * item's picture and flags. A filled slot whose copied flag allows it then accepts ingredients,
 * which triggers the mix effects and notifies the game manager. Each branch reports acceptance or
 * refusal through the dragged item's isDropComplete.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using uTools;

public class DroppableScript : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
	public bool canReceiveIngredient;
	public bool isIngredient;

	public void OnDrop (PointerEventData data) {
		if (data.pointerDrag!=null) 
		{
			DraggableScript currentIngredientReceived = data.pointerDrag.GetComponent<DraggableScript>();

			if (currentIngredientReceived!=null && currentIngredientReceived.isIngredient)
			{
				// An ingredient is refused by an empty slot, so a container has to be placed
				// first.
				if (this.GetComponent<RawImage>().texture == null)
				{
					currentIngredientReceived.isDropComplete = false;
				}
				else if (canReceiveIngredient)
				{
					// Index 1 skips this object's own RawImage, which the children search returns
					// first, so the ingredient shows on the first image beneath it.
					this.GetComponentsInChildren<RawImage>()[1].texture = data.pointerDrag.GetComponent<RawImage>().texture;

					TweenScale tween = GetComponentInChildren<TweenScale>();
					tween.Play(true);

					currentIngredientReceived.isDropComplete = true;

					ToyotagiinGameManager manager = GetComponentInParent<ToyotagiinGameManager>();

					if (manager != null)
					{
						manager.isPillMixWithWater = true;
					}

					SingletonMonoBehaviour<ToyotagiinGameManager>.Instance._kusuriMazetaHukidasi.SetActive(true);
					SingletonMonoBehaviour<ToyotagiinGameManager>.Instance._dragGreenTea = true;
				}
				else
				{
					currentIngredientReceived.isDropComplete = false;
				}
			}
			else if (this.GetComponent<RawImage>().texture == null && currentIngredientReceived != null)
			{
				canReceiveIngredient = currentIngredientReceived.canReceiveIngredience;
				isIngredient = currentIngredientReceived.isIngredient;
				this.GetComponent<RawImage>().texture = data.pointerDrag.GetComponent<RawImage>().texture;
				this.GetComponent<RawImage>().color = new Color(255f,255f,255f,255f);
				currentIngredientReceived.isDropComplete = true;
				this.GetComponent<RawImage>().SetNativeSize();
				// Once placed, the item's towel flag is cleared, so its trigger stops wiping dirt.
				currentIngredientReceived.gameObject.GetComponent<ToyotagiinDragControlManager>()._isTaoru = false;
			}
		}
	}

	public void OnPointerEnter (PointerEventData data) {
		
	}

	public void OnPointerExit (PointerEventData data) {
		
	}

	public void ResetProperties()
	{
		canReceiveIngredient = false;
		isIngredient = false;
	}
}
