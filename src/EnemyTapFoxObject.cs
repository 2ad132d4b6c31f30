/*
 * An enemy removed by taps or by the car. Tap counts _tapCount down and calls CollisionDeath at
 * zero. CollisionDeath flings the enemy upward to a random x, plays a sound, disables its collider
 * and destroys it after 3 s.
 */
using UnityEngine;

public class EnemyTapFoxObject : MonoBehaviour {
	private float _speed = 0;
	private int _pattern = 0;
	private bool _death = false;

	/// <summary>
	/// Because the count starts at 1, the first Tap already reaches zero.
	/// </summary>
	private int _tapCount = 1;

    // Use this for initialization
    void Start () {
		
	}

	public void CollisionDeath()
    {
        gameObject.GetComponent<uTools.TweenPosition>().from = transform.localPosition;
        // Integer Random.Range gives a target x from −500 to 499. The target y of 2000 carries the
        // enemy well above the view.
        gameObject.GetComponent<uTools.TweenPosition>().to = new Vector3(Random.Range(-500,500), 2000, 0);
		gameObject.GetComponent<uTools.TweenPosition>().duration = 1.5f;
        gameObject.GetComponent<uTools.TweenPosition>().Play(true);

        gameObject.GetComponent<uTools.TweenRotation>().from = new Vector3(0, 0, 0);
        gameObject.GetComponent<uTools.TweenRotation>().to = new Vector3(0, 0, 360);
        gameObject.GetComponent<uTools.TweenRotation>().duration = 0.01f;
        gameObject.GetComponent<uTools.TweenRotation>().Play(true);
        // Moving it last among its siblings draws it above them during the fling.
        transform.SetAsLastSibling();
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.TIBETTO_SUNATORI);
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
        Destroy(gameObject, 3f);
	}

	public void Tap()
	{
		_tapCount -= 1;
		if(_tapCount <= 0)
		CollisionDeath();
	}

	// Update is called once per frame
	void Update () {

		if(InstaInoueSceneManager.Instance._finish)return;
	

	}
}
