/*
 * Moves this character right at stalkerSpeed units per second while the droppable object's
 * StopperScript is inactive. While it is active, the character stops and turns on the y axis
 * between -90 and 90 degrees. The first overlap with a 2D trigger stops all movement and reports a
 * loss to the StalkerGameManager on gameController.
 */
using UnityEngine;

public class Stalker : MonoBehaviour
{
    private bool isStalkerMove;

    // 台座のオブジェクト
    [SerializeField] public GameObject droppableObject;

    // ゲームコントローラーのオブジェクト
    [SerializeField] public GameObject gameController;

    // 台座をすり抜け問題を防止するためのスクリプト
    private StopperScript stopperScript;

    // 左右判定をするための変数
    private bool isLeft;

    // このオブジェクトが移動する際の速さ
    [SerializeField] public int stalkerSpeed;
    void Start()
    {
        isStalkerMove = true;
        stopperScript = droppableObject.GetComponent<StopperScript>();
    }

    void Update()
    {
        if (isStalkerMove)
        {
            // もしBに落ちていたら
            if (stopperScript.isActive)
            {
                if (isLeft)
                {
                    transform.Rotate(0.0f, Time.deltaTime * 90.0f, 0.0f);

                    // eulerAngles.y lies in 0 to 360, and DeltaAngle maps it to -180 to 180, so
                    // 270 becomes -90. isLeft starts false, so the first swing turns toward -90 at
                    // 90 degrees per second.
                    if (Mathf.DeltaAngle(0.0f, transform.rotation.eulerAngles.y) >= 90.0f)
                    {
                        isLeft = false;
                    }
                }
                else
                {
                    transform.Rotate(0.0f, -Time.deltaTime * 90.0f, 0.0f);

                    if (Mathf.DeltaAngle(0.0f, transform.rotation.eulerAngles.y) <= -90.0f)
                    {
                        isLeft = true;
                    }
                }
            }
            else
            {
                // Y軸の角度を0にリセットする
                Vector3 transformVector = transform.rotation.eulerAngles;
                if (transformVector.y != 0)
                {
                    // Rotating by -y returns the y angle to 0 in one frame before walking resumes.
                    transform.Rotate(0.0f, transformVector.y * -1.0f, 0.0f);
                }

                Vector3 moveVector =
                    new Vector3(
                        gameObject.transform.position.x + (Time.deltaTime * stalkerSpeed),
                        gameObject.transform.position.y,
                        gameObject.transform.position.z
                        );
                gameObject.transform.position = moveVector;
            }
        }
    }


    // 女性に当たったとき
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Cleared so Update stops both walking and turning; any collider entering the trigger
        // counts as a hit.
        isStalkerMove = false;

        gameController.GetComponent<StalkerGameManager>().LoseEvent();
    }
}
