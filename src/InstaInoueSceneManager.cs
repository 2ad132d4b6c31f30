/*
 * Runs the driving stage: a countdown from 500 m, an enemy spawned every 3 s, car steering by held
 * buttons and a scrolling road. The stage is won when the distance reaches zero and lost when
 * CarObject calls Lose. _finish gates all of it. Start sets it so nothing moves during the
 * opening, tutorialPanel1 clears it, and a win or a loss sets it again, which also freezes every
 * enemy that reads it. The static _sceneVersion chooses the telop and whether the fox group joins
 * near the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstaInoueSceneManager : SingletonMonoBehaviour<InstaInoueSceneManager> {
    [SerializeField]
    private RawImage _road;
    [SerializeField]
    private RawImage _car;

	[SerializeField]
	private GameObject _enemyPrefab;
	[SerializeField]
	private Transform _enemyTransform;

	[SerializeField]
	private GameObject _winPanelObject;
	[SerializeField]
	private GameObject _losePanelObject;

	[SerializeField]
	private GameObject _foxGroup;

	[SerializeField]
	private GameObject _kamihubuki;
	private float _kamihubukiAnimaitonTime = 0;

	[SerializeField]
	private GameObject _clearObject;

    /// <summary>
    /// Being static, the value survives scene reloads and can be set before this scene starts.
    /// </summary>
    public static int _sceneVersion = 1;

	[SerializeField]
	private Text _lengthText;

    private float _roadTime = 0;

    private bool _left = false;
    private bool _right = false;
    private bool _accel = false;

    private float _speed = 1f;

    private float _enemyCreateTime = 0;

    /// <summary>
    /// Holds the remaining distance. Update subtracts 10 per second, so 500 lasts 50 s.
    /// </summary>
    private float _clearTime = 500f;

    public bool _finish = false;

    [SerializeField]
    private GameObject _descriptionObject;

    [SerializeField]
    private Text _telop1;
    [SerializeField]
    private Text _telop2;

    [SerializeField]
    private GameObject _tutorial;

    [SerializeField]
    private GameObject _loseFadePanelObject;
    [SerializeField]
    private GameObject _loseImageObject;
    private bool _LoseTap = false;
	public static int _hintNum = 0;
	public static int _hintNum2 = 0;


	public void CloseDescription()
    {
        Destroy(_descriptionObject);
        _tutorial.SetActive(true);
    }
    public void tutorialPanel1()
    {
        _tutorial.SetActive(false);
        _finish = false;
    }

    [SerializeField]
    private GameObject _mutekiPanel;

    public bool _mutekiMode = false;

    /// <summary>
    /// Pauses with timeScale 0 only while the game is running. Invoke and Time.deltaTime use scaled
    /// time, so spawns, distance and pending invokes all halt until MutekiPanelClose restores 1.
    /// </summary>
    public void SetMutekiMode()
    {
        _mutekiMode = true;
        if(_finish==false)
        {
            Time.timeScale=0;
            _mutekiPanel.SetActive(true);
	    }
        else
        {
            Time.timeScale=1;
	    }
    }

    public void MutekiPanelClose()
    {
        Time.timeScale=1;
        _mutekiPanel.SetActive(false);
    }

    /// <summary>
    /// Each Down/Up pair tracks a held button. Holding left and right together moves the car left
    /// and then right by the same step, so it stays put except where a clamp applies.
    /// </summary>
    public void LeftDown()
    {
        _left = true;
    }

    public void LeftUp()
    {
        _left = false;
    }

    public void RightDown()
    {
        _right = true;
    }

    public void RightUp()
    {
        _right = false;
    }

    public void AccelDown()
    {
        _accel = true;
    }

    public void AccelUp()
    {
        _accel = false;
    }

    public void Lose()
    {
        _finish = true;
        _losePanelObject.SetActive(true);
        Invoke("FinishAndResult", 1.5f);
    }

    /// <summary>
    /// On a loss this runs twice. The first call sets _LoseTap, shows the lose image, fades and
    /// reschedules itself; the second call, 2 s later, reports the loss, 3.5 s after Lose in all. A
    /// win reports on the first call because the win panel is active.
    /// </summary>
    public void FinishAndResult()
    {
        if(_winPanelObject.activeSelf == true)
        {
            StageFinishManager.Instance.Init(true);
        }
        else if(_LoseTap == true)
        {
            StageFinishManager.Instance.Init(false);
        }
        else
        {
            _LoseTap = true;
            _loseImageObject.SetActive(true);
            _loseFadePanelObject.GetComponent<uTools.TweenAlpha>().PlayReverse();
            Invoke("FinishAndResult", 2.0f);
        }
    }

    public void ClearAnimationStart()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.VICTORY);
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE2((int)SoundManager.SE_ID.VICTORY_2);
		_clearObject.SetActive(true);
    }

	// Use this for initialization
	void Start () {
        
        SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.SOUND_ID.HANNINNHA);
        
        SingletonMonoBehaviour<GameSceneHeaderManager>.Instance.SetStageTitle("無事に家に辿り着け！");

        // Keeps Update idle through the opening text and the tutorial until tutorialPanel1 clears
        // it.
        _finish = true;

        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.KEY_BOARD);

        if(_sceneVersion == 1)
        {
            _telop1.gameObject.SetActive(true);
        }
        else
        {
            _telop2.gameObject.SetActive(true);
        }

	}

    public void MainGameStart()
    {
		SingletonMonoBehaviour<SoundManager>.Instance.StopSE();
	}

	// Update is called once per frame
	void Update () {
		// This check comes before the _finish return, so the confetti keeps flipping its x scale
		// every 0.5 s after the result.
		if(_kamihubuki != null)
		{
			_kamihubukiAnimaitonTime += Time.deltaTime;

			if(_kamihubukiAnimaitonTime > 0.5f)
			{
				_kamihubukiAnimaitonTime = 0;

				Vector3 change = _kamihubuki.transform.localScale;
				change.x *= -1;
				_kamihubuki.transform.localScale = change;
			}
		}

		if(_finish)return;

		_clearTime -= Time.deltaTime * 10;
		if(_clearTime <= 0)
		{
			_finish = true;
			_winPanelObject.SetActive(true);
            // Disabling the collider keeps an enemy that touches the car during the exit tween
            // from calling Lose after a win.
            _car.GetComponent<BoxCollider2D>().enabled = false;
			_car.GetComponent<uTools.TweenPosition>().from = _car.GetComponent<uTools.TweenPosition>().transform.localPosition;
            _car.GetComponent<uTools.TweenPosition>().enabled = true;
			_car.GetComponent<uTools.TweenPosition>().Play(true);

            Invoke("ClearAnimationStart", 1f);         
			return;
		}
		// The text shows the integer part, so 123.7 remaining reads "123m".
		_lengthText.text = ((int)_clearTime).ToString() + "m";

		// In version 2 the foxes join from 200 m, which is 30 s in. The activeSelf check starts
		// the battle BGM only on the first such frame.
		if(_sceneVersion == 2 && _clearTime < 200)
		{
			if(_foxGroup.activeSelf==false)
				SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.SOUND_ID.BATTLE_VOICE);
			_foxGroup.SetActive(true);
		}

		_enemyCreateTime += Time.deltaTime;
		if(_enemyCreateTime > 3f)
		{
			_enemyCreateTime = 0;
			// SetAsFirstSibling draws the new enemy behind the others under _enemyTransform. The
			// enemy's own Start later sets its scale again, mirrored for enemies moving left.
			var temp = Instantiate(_enemyPrefab);
			temp.transform.SetParent(_enemyTransform);
			temp.transform.localScale     = new Vector3(0.5f, 0.5f, 1.0f);
			temp.transform.SetAsFirstSibling();
			temp.SetActive(true);
		}

        if (_left)
        {
            // Steering moves the car 600 units per second, clamped to x −250…250.
            Vector3 move = _car.transform.localPosition;
            move.x -= 60 * (Time.deltaTime * 10);
            if (move.x < -300 + 50)
            {
                move.x = -300 + 50;
            }
            _car.transform.localPosition = move;
        }
        if (_right)
        {
            Vector3 move = _car.transform.localPosition;
            move.x += 60 * (Time.deltaTime * 10);
            if (move.x > 300 - 50)
            {
                move.x = 300 - 50;
            }
            _car.transform.localPosition = move;
        }
        if (_accel)
        {
            // Accelerating climbs 500 units per second, up to y 500. With the constant fall of 100
            // per second below, the net climb is 400.
            Vector3 move = _car.transform.localPosition;
            move.y += 50 * (Time.deltaTime * 10);
            if (move.y > 500 )
            {
                move.y = 500 ;
            }
            _car.transform.localPosition = move;
        }

        {
            Vector3 move = _car.transform.localPosition;
            move.y -= 10 * (Time.deltaTime * 10);
            if (move.y < -400)
            {
                move.y = -400;
            }
            _car.transform.localPosition = move;
        }

        // With _speed 1, the road texture's v offset grows by 1 each second, scrolling one texture
        // height per second.
        _roadTime += Time.deltaTime * _speed;
        _road.uvRect = new Rect(0, _roadTime, 1, 1);
	}
}
