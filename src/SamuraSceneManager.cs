/*
 * Runs a twenty-second survival stage: Update spawns copies of a panel prefab under a container,
 * first after 5 seconds and then at random gaps of 0.3 to 1 second, and after 20 seconds hides the
 * container and shows the clear panel. Spawned panels read GetSpeed each frame to scale their
 * movement, SetSpeed slows them, and the Finish methods pass the stage outcome to
 * StageFinishManager.
 */
using UnityEngine;

/// <summary>
/// サムラー用シーンマネージャー
/// </summary>
public class SamuraSceneManager : SingletonMonoBehaviour<SamuraSceneManager> 
{

    /// <summary>
    /// 運ぶパネルのプレハブfile
    /// </summary>
    [SerializeField]
    private GameObject _slidePanelPrefab;

    /// <summary>
    /// 運ぶパネルの運搬場所
    /// </summary>
    [SerializeField]
    private Transform _slideObjectTransform;


    /// <summary>
    /// クリアパネルの画像
    /// </summary>
    [SerializeField]
    private GameObject _clearPanel;


    /// <summary>
    /// ゲームオーバーパネルの画像
    /// </summary>
    [SerializeField]
    private GameObject _gameOverPanel;

    /// <summary>
    /// 開始から20秒たったらクリア時間
    /// </summary>
    private float _finishTime;

    /// <summary>
    /// ゲーム終了したフラグ
    /// </summary>
    private bool _gameFinish;

    /// <summary>
    /// 時間
    /// </summary>
    private float _time;
	
    /// <summary>
    /// クリア画面表示
    /// </summary>
	public void Clear()
    {
        _clearPanel.SetActive(true);
    }

    /// <summary>
    /// クリア時の終了演出
    /// </summary>
    public void ClearFinish()
    {
        StageFinishManager.Instance.Init(true);
    }


    /// <summary>
    /// ゲームオーバー表示
    /// </summary>
    public void GameOver()
    {
        _gameOverPanel.SetActive(true);
    }

    /// <summary>
    /// ゲームオーバー時の終了演出
    /// </summary>
    public void GameOverFinish()
    {
        StageFinishManager.Instance.Init(false);
    }

    /// <summary>
    /// 移動のスピードのget
    /// </summary>
    /// <returns></returns>
	public float GetSpeed()
    {
        return _slideSpeed;
    }

    /// <summary>
    /// 移動のスピードを半分にする処理
    /// </summary>
    public void SetSpeed()
    {
        // Assigns 0.5 outright rather than halving the current value, so repeated calls leave the
        // speed at 0.5.
        _slideSpeed = 0.5f;
    }

    private float _slideSpeed = 1f;

    private void Start()
    {
        SingletonMonoBehaviour<StageStartManager>.Instance.SetStageTitle("さむらー");

        // The first spawn waits 5 seconds; later gaps come from the random range below.
        _time = 5;
    }

    private void Update()
    {
        if (_gameFinish)
        {
            _gameFinish = true;
        }

        //ラグドール生成時間
        _time -= Time.deltaTime;

        //ラグドールを生成
        if (_time <= 0)
        {
            // Random.Range with float arguments can return either bound, so gaps fall between 0.3
            // and 1 second inclusive.
            _time = Random.Range(0.3f, 1f);
            GameObject newPanel = Instantiate(_slidePanelPrefab);
            newPanel.transform.SetParent(_slideObjectTransform);
            // SetParent keeps world scale by default, so the local scale is reset to 1 to match
            // the container.
            newPanel.transform.localScale = new Vector3(1, 1, 1);
            newPanel.SetActive(true);
        }
    
        _finishTime += Time.deltaTime;
        if (_finishTime>20)
        {
            _gameFinish = true;
            // Deactivating the container also deactivates every spawned panel under it, so their
            // Updates stop moving them.
            _slideObjectTransform.gameObject.SetActive(false);
            Clear();
        }

    }
}
