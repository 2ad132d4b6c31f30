/*
 * Drives the hotel stage. The start button makes the target person run right each frame, and when
 * it passes the middle of the screen the scene checks the climbing person and cat conditions and
 * picks a winning or losing jump animation. It then waits for TargetPersonScript to report the
 * jump finished and, one second later, opens the stage finish screen as win or lose. Progress
 * lives in isAppStart and gameResult.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HotelSceneManager : MonoBehaviour
{
    [SerializeField] private GameObject targetPerson;
    [SerializeField] private GameObject climbingObject;
    [SerializeField] private GameObject catObject;
    [SerializeField] private GameObject startButton;

    protected int isAppStart;
    //0 = 処理しない
    //1 = ビルから飛び降りる
    //2 = 演出開始

    protected bool gameResult;
    //false = ゲームオーバー
    //true = クリア

    // Start is called before the first frame update
    void Start()
    {
        startButton.SetActive(true);
        isAppStart = 0;
        SingletonMonoBehaviour<StageStartManager>.Instance.SetStageTitle("ホテル");
    }

    // Update is called once per frame
    void Update()
    {
        if (isAppStart == 2)
        {
            TargetPersonScript targetPersonScript = targetPerson.GetComponent<TargetPersonScript>();
            // Setting isAppStart back to 0 first means the result is handled once, so Win or Lose
            // is invoked only one time.
            if (targetPersonScript.IsJumpComplete())
            {
                isAppStart = 0;
                if (gameResult)
                {
                    Invoke("Win", 1.0f);
                }
                else
                {
                    // On a loss the person is pushed 100 units further right before the lose
                    // screen opens.
                    float characterPositionX = targetPerson.transform.position.x + 100;
                    targetPerson.transform.position = new Vector3(characterPositionX,
                        targetPerson.transform.position.y, targetPerson.transform.position.z);
                    Invoke("Lose", 1.0f);
                }
            }
        }
        else if (isAppStart == 1)
        {
            //ボタンを押したらキャラクターに毎秒10の速度で走らせる
            float characterPositionX = targetPerson.transform.position.x + Time.deltaTime * 10f;
            //screenWidth／2 - x（キャラクターのxの長さ）になるとキャラが落ちていく。
            if (characterPositionX > Screen.width / 2 - 50)
            {
                isAppStart = 2;
                ClimbingPersonScript climbingPersonScript = climbingObject.GetComponent<ClimbingPersonScript>();
                CatScript catScript = catObject.GetComponent<CatScript>();
                // Both puzzles must already be solved at this moment; jumpState 1 goes with a win
                // and 2 with a loss.
                if (climbingPersonScript.isSatisfiedCondition() && catScript.isSatisfiedCondition())
                {
                    gameResult = true;
                    Animator animator = targetPerson.GetComponent<Animator>();
                    animator.SetInteger("jumpState", 1);
                }
                else
                {
                    gameResult = false;
                    Animator animator = targetPerson.GetComponent<Animator>();
                    animator.SetInteger("jumpState", 2);
                }
            }
            else
            {
                // Position only advances while below the threshold; on the frame that crosses it
                // the character stays where it was.
                targetPerson.transform.position = new Vector3(characterPositionX,
                    targetPerson.transform.position.y, targetPerson.transform.position.z);
            }
        }
    }

    void Win()
    {
        SingletonMonoBehaviour<StageFinishManager>.Instance.Init(true);
    }

    void Lose()
    {
        SingletonMonoBehaviour<StageFinishManager>.Instance.Init(false);
    }

    public void StartButtonAction()
    {
        // Hiding the button keeps the run from being started again while it is in progress.
        startButton.SetActive(false);
        isAppStart = 1;
    }
}
