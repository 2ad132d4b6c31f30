/*
 * An enemy that spawns at one side edge, crosses the screen while falling, and can be knocked off
 * by the car. Start picks the side and the speeds. Update moves it until it passes x ±550 or the
 * scene's _finish flag freezes it. CollisionDeath stops that movement through _death and plays the
 * knock-away tweens.
 */
using UnityEngine;

public class EnemyObject : MonoBehaviour {
	private float _speed = 0;
    private float _speedY = 0;
	private int _pattern = 0;
	private bool _death = false;
    // Use this for initialization
    void Start () {
		
		// Integer Random.Range excludes its upper bound, so _pattern is 0 or 1 and each side has
		// even odds.
		_pattern = Random.Range(0, 2);

		switch(_pattern)
		{
			case 0:
			// 右から左に移動
			gameObject.transform.localScale = new Vector3(-0.5f, 0.5f, 1.0f);

            // One roll in three (the value 1 out of 0, 1 and 2) gives a fast enemy with speeds
            // 55–84; otherwise the speeds are 15–34.
            if(Random.Range(0,3) == 1)
            {
                _speed = -Random.Range(55, 85);
                _speedY = Random.Range(55, 85);
            }
            else
            {
                _speed = -Random.Range(15, 35);
                _speedY = Random.Range(15, 35);
            }

			// Spawning at x 500 keeps it inside the ±550 removal bounds, so it is not deleted on
			// its first frame.
			gameObject.transform.localPosition = new Vector3(500, Random.Range(-300, 350), 0);
			break;

			case 1:
			// 左から右に移動
			gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);

			if(Random.Range(0,3) == 1)
            {
                _speed = Random.Range(55, 85);
                _speedY = Random.Range(55, 85);
            }
            else
            {
                _speed = Random.Range(15, 35);
                _speedY = Random.Range(15, 35);
            }	



			gameObject.transform.localPosition = new Vector3(-500, Random.Range(-300, 450), 0);
			break;
		}
		
	}

	/// <summary>
	/// The car's trigger calls this. Setting _death stops Update's movement, so the position tween
	/// alone moves the object. Disabling the collider keeps it from triggering again, and the
	/// object is destroyed 2 s later.
	/// </summary>
	public void CollisionDeath()
    {
        _death = true;
        gameObject.GetComponent<uTools.TweenPosition>().from = transform.localPosition;
        gameObject.GetComponent<uTools.TweenPosition>().to = new Vector3(1000, 1000, 0);
		gameObject.GetComponent<uTools.TweenPosition>().duration = 1.0f;
        gameObject.GetComponent<uTools.TweenPosition>().Play(true);

        gameObject.GetComponent<uTools.TweenRotation>().from = new Vector3(0, 0, 0);
        gameObject.GetComponent<uTools.TweenRotation>().to = new Vector3(0, 0, 360);
        gameObject.GetComponent<uTools.TweenRotation>().duration = 0.01f;
        gameObject.GetComponent<uTools.TweenRotation>().Play(true);
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.TIBETTO_SUNATORI);
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE2((int)SoundManager.SE_ID.KICK);
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
        Destroy(gameObject, 2f);
	}

	// Update is called once per frame
	void Update () {

		// While the scene is finished, enemies stay frozen where they are.
		if(InstaInoueSceneManager.Instance._finish)return;
	
		if(!_death)
		{

			Vector3 pos = gameObject.transform.localPosition;
			// Both axes move at ten times their speed per second, because the y step below reduces
			// to 10·Δt·_speedY. For example, _speed −20 and _speedY 20 move the enemy 200 units
			// left and 200 down each second.
			pos.x += _speed * (Time.deltaTime * 10);
			
			pos.y -= 10 * (Time.deltaTime * 10) * (_speedY * 0.1f);
			gameObject.transform.localPosition = pos;

			// 左に飛んでいってたら画面外で削除
			if(gameObject.transform.localPosition.x <= -550)
			{
				Destroy(gameObject);
			}
			// 右に飛んでいってたら画面外で削除
			if(gameObject.transform.localPosition.x >= 550)
			{
				Destroy(gameObject);
			}

		}
	}
}
