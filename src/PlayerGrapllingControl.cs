/*
 * A player fighter whose moves are public methods timed by _actionTime. When an attack or guard
 * runs out, Update puts it back in STAND, but it leaves SPECIAL as it is. ActionEnable tells
 * callers whether a new move may start, which is only while standing or guarding.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerGrapllingControl : CharaGrapllingControlBase {

    private bool _actionEnable = true;

    /// <summary>
    /// _actionID starts at its default STAND, so this is true before any move.
    /// </summary>
    public bool ActionEnable()
    {
        if (_actionID == ACTION_ID.STAND || _actionID == ACTION_ID.GUARD)
        {
            return true;
        }
        return false;
    }

    public void Stand()
    {
        _thinkTime = 1f;
        _actionID = ACTION_ID.STAND;
    }

    public void Attack()
    {
        _thinkTime = 0;
        // Attack lasts 0.7 seconds, guard 1.0 and special 3.0 before Update reacts.
        _actionTime = 0.7f;
        _actionID = ACTION_ID.ATTACK;

		SingletonMonoBehaviour<SakagutiSceneManager>.Instance.Attack(this.gameObject);
        this.gameObject.GetComponent<Animator>().Play("man_attack");
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE ((int)SoundManager.SE_ID.KICK);
    }

    public void Guard()
    {
        _thinkTime = 0;
        _actionTime = 1.0f;
        _actionID = ACTION_ID.GUARD;

        this.gameObject.GetComponent<Animator>().Play("man_guard");
    }

    public void Special()
    {
        _thinkTime = 0;
        _actionTime = 3.0f;
        _actionID = ACTION_ID.SPECIAL;

		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE ((int)SoundManager.SE_ID.SPECIAL_SKILL);
    }

    // Update is called once per frame
    void Update ()
    {
        if (!SingletonMonoBehaviour<SakagutiSceneManager>.Instance._startAnimationFinish)
        {
            return;
        }

        _actionTime -= Time.deltaTime;
        if (_actionTime <= 0)
        {
            // SPECIAL is not reset here, so ActionEnable stays false until _actionID is changed by
            // another call.
            if (_actionID == ACTION_ID.ATTACK || _actionID == ACTION_ID.GUARD)
            {
                Stand();
            }
            return;
        }
    }
}
