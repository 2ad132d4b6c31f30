/*
 * Lets a piece follow the pointer while dragged and snaps it back to where the drag began on
 * release. If the object named foxhead overlaps lawyer, or foxhead2 overlaps player, it tells
 * MountainCherrySceneManager to put a fox head on that character, hides itself and turns off the
 * target's BoxCollider2D.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// 山さくらステージMonoBehaviour
public class DragControlMountainCherryManager : MonoBehaviour,
                        IBeginDragHandler,
                        IDragHandler,
                        IEndDragHandler {

    // ドラッグ中の位置をワールド座標に保存
    private Vector3 _worldPosition;

    public void OnBeginDrag( PointerEventData pointerEventData ) {
        // Saved so OnEndDrag can return the piece here when no target was hit.
        _worldPosition = this.gameObject.transform.position;
    }

    public void OnDrag( PointerEventData pointerEventData ) {
        this.gameObject.transform.position = pointerEventData.position;
    }

    public void OnEndDrag( PointerEventData pointerEventData ) {
        this.gameObject.transform.position = _worldPosition;
    }

    private void OnTriggerEnter2D( Collider2D other ) {
        //一つ目
        if ( other.gameObject.name == "lawyer" && this.gameObject.name == "foxhead" ) {
            MountainCherrySceneManager.Instance.SetLawyerHeadFox();
            this.gameObject.SetActive( false );
            other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        //二つ目
        else if ( other.gameObject.name == "player" && this.gameObject.name == "foxhead2" ) {
            MountainCherrySceneManager.Instance.SetPlayerHeadFox();
            this.gameObject.SetActive( false );
            other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
