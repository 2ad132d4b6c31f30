/*
 * Lets the player drag one of three items, untimissile, superman or trump, and swap it with
 * another of them by moving it over it. A drag saves the start position and the item follows the
 * pointer. On release it returns to the saved position, and a swap during the drag rewrites that
 * position so the release lands in the new slot.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// ショッピング画面アイテムスワップスライダー
public class ItemSwapDragManager : MonoBehaviour,
                        IBeginDragHandler,
                        IDragHandler,
                        IEndDragHandler {

    // ドラッグ中の位置をワールド座標に保存
    private Vector3 _worldPosition;

    // ドラッグ中フラグ
    private bool _dragMoveNow = false;

    public void OnBeginDrag( PointerEventData pointerEventData ) {
        _dragMoveNow = true;
        _worldPosition = this.gameObject.transform.position;
    }

    public void OnDrag( PointerEventData pointerEventData ) {
            this.gameObject.transform.position = pointerEventData.position;
    }

    public void OnEndDrag( PointerEventData pointerEventData ) {
        _dragMoveNow = false;
            this.gameObject.transform.position = _worldPosition;
    }

    // 入れ替え用メソッド
    private void OnTriggerEnter2D( Collider2D other ) {
        // The item being touched also gets this call, but its flag is false, so only the dragged
        // item performs the swap.
        if(_dragMoveNow ) {
            if ( ( this.gameObject.name == "untimissile" && other.gameObject.name == "superman" ) ||
                            ( this.gameObject.name == "untimissile" && other.gameObject.name == "trump" ) ||
                            ( this.gameObject.name == "superman" && other.gameObject.name == "trump" ) ||
                            ( this.gameObject.name == "superman" && other.gameObject.name == "untimissile" ) ||
                            ( this.gameObject.name == "trump" && other.gameObject.name == "superman" ) ||
                            ( this.gameObject.name == "trump" && other.gameObject.name == "untimissile" ) ) {

                Vector3 back = new Vector3( 0, 0, 0 );
                back.x = other.gameObject.transform.position.x;
                back.y = other.gameObject.transform.position.y;
                back.z = other.gameObject.transform.position.z;

                // Order matters: the other item takes the old start before _worldPosition is
                // overwritten. For example, a missile dragged from A onto trump at B leaves trump
                // at A, and the missile's release slot becomes B.
                other.gameObject.transform.position = _worldPosition;
                this.gameObject.transform.position = back;

                _worldPosition = back;

            }
        }
    }
}
