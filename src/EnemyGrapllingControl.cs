/*
 * An AI fighter that, once the scene's start animation is done, picks a random move whenever its
 * action time and then its think time have run out. Attack and Guard set a fixed action time and
 * zero think time, so the next choice comes on the frame after the action ends. Stand only sets
 * 1.5 seconds of think time.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyGrapllingControl : CharaGrapllingControlBase {

    public void Stand()
    {
        _thinkTime = 1.5f;
        _actionID = ACTION_ID.STAND;
    }

    public void Attack()
    {
        _thinkTime = 0;
        _actionTime = 2.5f;
        _actionID = ACTION_ID.ATTACK;

        SingletonMonoBehaviour<SakagutiSceneManager>.Instance.Attack(this.gameObject);
        this.gameObject.GetComponent<Animator>().Play("attack");
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE ((int)SoundManager.SE_ID.PUNCH);
	}

    public void Guard()
    {
        _thinkTime = 0;
        _actionTime = 1.5f;
        _actionID = ACTION_ID.GUARD;

        this.gameObject.GetComponent<Animator>().Play("guard");
    }

    // Update is called once per frame
    void Update ()
    {
        if (!SingletonMonoBehaviour<SakagutiSceneManager>.Instance._startAnimationFinish)
        {
            return;
        }

        // Think time is counted down only once the action time has elapsed, so an attack's 2.5
        // seconds pass before any new decision.
        _actionTime -= Time.deltaTime;
        if (_actionTime > 0)
        {
            return;
        }

        _thinkTime -= Time.deltaTime;
        if (_thinkTime <= 0)
        {
            // The int overload excludes the upper bound, so only STAND, ATTACK or GUARD are drawn,
            // never SPECIAL.
            _actionID = (ACTION_ID)Random.Range(0, (int)ACTION_ID.SPECIAL);
            switch (_actionID)
            {
                case ACTION_ID.STAND:
                    Stand();
                    break;
                case ACTION_ID.ATTACK:
                    Attack();
                    break;
                case ACTION_ID.GUARD:
                    Guard();
                    break;
            }
        }
    }
}
