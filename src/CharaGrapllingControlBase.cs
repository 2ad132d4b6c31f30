/*
 * Shared state for a grappling fighter: HP and the special gauge both sit on a 0 to 100 scale and
 * are read back as 0 to 1 rates, next to the current action and two timers that subclasses count
 * down in Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharaGrapllingControlBase : MonoBehaviour
{

    public enum ACTION_ID
    {
        STAND,
        ATTACK,
        GUARD,
        SPECIAL
    }

    [SerializeField] protected Text _stateText;

    protected int _hp=100;
    protected int _special;
    protected float _thinkTime;
    protected float _actionTime;
    protected ACTION_ID _actionID;

    /// <summary>
    /// HP starts at 100, so 75 HP left returns 0.75.
    /// </summary>
    public float GetCharaHPRate() { return _hp / 100.0f; }
    public void Damage(int damage)
    {
        _hp -= damage;
        // Clamped only at the bottom, so HP never reads below zero.
        if (_hp <= 0)
        {
            _hp = 0;
        }
    }

    public float GetCharaSpecialRate() { return _special / 100.0f; }
    /// <summary>
    /// Clamped to 0..100, so 90 plus 25 stores 100 and 10 minus 30 stores 0.
    /// </summary>
    public void ChangeSpecial(int change_value)
    {
        _special += change_value;
        if (_special <= 0)
        {
            _special = 0;
        }
        if (_special >= 100)
        {
            _special = 100;
        }
    }

    public bool NowGuardState()
    {
        if (_actionID == ACTION_ID.GUARD)
        {
            return true;
        }
        return false;
    }
}
