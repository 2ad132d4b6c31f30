/*
 * _eventBitFlags records progress and held items as bit flags. The pick-up callbacks and
 * OrEventBit set bits, and Update mirrors four of them to icon objects every frame. Each pop-up's
 * Open activates it and plays the scale tween on its first child. Most pop-ups also have a Close
 * that plays that tween in reverse with a callback attached, so the item bit is set and the pickup
 * hidden only once the pop-up has shrunk. The four panel methods switch views in pairs, and with
 * them the entrance is reached only through the room.
 */
using UnityEngine;


/// <summary>
/// Scene controller for the room-escape stage: panel switching, item pop-ups and the inventory
/// icons, which Update shows from the item bits in _eventBitFlags.
/// </summary>
public class HukuyamaSceneManager : SingletonMonoBehaviour<HukuyamaSceneManager>
{
    /// <summary>
    /// Each value is a distinct power of two, so any set of them fits in one uint and is tested
    /// with a bitwise AND.
    /// </summary>
    public enum EVENT_BIT
    {
        GET_BROOM = 1,
        GET_HAMMER = 2,
        STOP_STICK = 4,
        GET_GROVE = 8,
        UNDERSTAND_PASSWORD = 16,
        GET_HOUKI = 32,
        GET_HOUKI_STICK = 64,
        GET_GUNTE = 128,
        SET_TIME_LIMIT_STOP = 256,
    }

    [SerializeField]
    private GameObject _doorPanelObject;
    [SerializeField]
    private GameObject _roomPanelObject;
    [SerializeField]
    private GameObject _entrancePanelObject;

    [SerializeField]
    private GameObject _hammerObject;
    [SerializeField]
    private GameObject _hammerCollisionObject;
    [SerializeField]
    private GameObject _deathObject;
    [SerializeField]
    private GameObject _deathCollisionObject;
    [SerializeField]
    private GameObject _passwordObject;
    [SerializeField]
    private GameObject _passwordCollisionObject;
    [SerializeField]
    private GameObject _houkiObject;
    [SerializeField]
    private GameObject _houkiCollisionObject;
    [SerializeField]
    private GameObject _gunteObject;
    [SerializeField]
    private GameObject _gunteCollisionObject;
    [SerializeField]
    private GameObject _doorInputObject;
    [SerializeField]
    private GameObject _doorInputCollisionObject;


    [SerializeField]
    private GameObject _itemHammerObject;
    [SerializeField]
    private GameObject _itemHoukiObject;
    [SerializeField]
    private GameObject _itemHoukiStickObject;
    [SerializeField]
    private GameObject _itemGunteObject;

    /// <summary>
    /// Starts empty, so no item icon shows until a bit is set.
    /// </summary>
    private uint _eventBitFlags = 0x0;

    /// <summary>
    /// Adds bits without touching the others; passing several values OR-ed together sets them all
    /// at once.
    /// </summary>
    public void OrEventBit(uint bit_value)
    {
        _eventBitFlags |= bit_value;
    }

    /// <summary>
    /// Keeps only the bits that are also set in the argument. Clearing one item therefore means
    /// passing its complement: flags 10 (GET_HAMMER | GET_GROVE) with ~8u leave 2. Passing a single
    /// bit clears all the others.
    /// </summary>
    public void AndEventBit(uint bit_value)
    {
        _eventBitFlags &= bit_value;
    }


    // Use this for initialization
    void Start ()
    {
        SingletonMonoBehaviour<StageStartManager>.Instance.SetStageTitle("ふくやま");
    }


    /// <summary>
    /// Open does not clear onFinished listeners. The close callbacks remove theirs, so this forward
    /// Play does not run them again.
    /// </summary>
    public void HammerObjectOpen()
    {
        _hammerObject.SetActive(true);
        _hammerObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().Play(true);
    }

    public void HammerObjectClose()
    {
        // Clearing first keeps listeners from stacking when Close is called again before the
        // reverse finishes; stacked listeners would run the callback twice.
        _hammerObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().onFinished.RemoveAllListeners();
        _hammerObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().onFinished.AddListener(HammerObjectCloseCallBack);
        _hammerObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().PlayReverse();
    }

    public void HammerObjectCloseCallBack()
    {
        // The bit is set only after the shrink finishes, so the hammer icon appears as the pop-up
        // disappears.
        _eventBitFlags |= (int)EVENT_BIT.GET_HAMMER;
        // Hiding the pickup's collision object keeps the hammer from being opened and taken a
        // second time.
        _hammerCollisionObject.SetActive(false);

        // 名前変わっててバグるから、いったん消しとくわ
        _hammerObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().onFinished.RemoveAllListeners();
        _hammerObject.SetActive(false);
    }

    /// <summary>
    /// Opens like the others, but nothing in this class closes this pop-up or sets a bit for it.
    /// </summary>
    public void DeathObjectOpen()
    {
        _deathObject.SetActive(true);
        _deathObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().Play(true);
    }

    public void PasswordObjectOpen()
    {
        _passwordObject.SetActive(true);
        _passwordObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().Play(true);
    }

    public void PasswordObjectClose()
    {
        _passwordObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().onFinished.RemoveAllListeners();
        _passwordObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().onFinished.AddListener(PasswordObjectCloseCallBack);
        _passwordObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().PlayReverse();
    }

    public void PasswordObjectCloseCallBack()
    {
        // Unlike the item pop-ups, closing this one sets no event bit. Its collision object is
        // still hidden, so it cannot be reopened through that object.
        _passwordCollisionObject.SetActive(false);

        // 名前変わっててバグるから、いったん消しとくわ
        _passwordObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().onFinished.RemoveAllListeners();
        _passwordObject.SetActive(false);
    }

    public void HoukiObjectOpen()
    {
        _houkiObject.SetActive(true);
        _houkiObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().Play(true);
    }

    public void HoukiObjectClose()
    {
        _houkiObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().onFinished.RemoveAllListeners();
        _houkiObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().onFinished.AddListener(HoukiObjectCloseCallBack);
        _houkiObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().PlayReverse();
    }

    public void HoukiObjectCloseCallBack()
    {
        // Sets GET_HOUKI, which _itemHoukiObject shows from the next Update onward.
        _eventBitFlags |= (int)EVENT_BIT.GET_HOUKI;
        _houkiCollisionObject.SetActive(false);

        // 名前変わっててバグるから、いったん消しとくわ
        _houkiObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().onFinished.RemoveAllListeners();
        _houkiObject.SetActive(false);
    }

    public void GunteObjectOpen()
    {
        _gunteObject.SetActive(true);
        _gunteObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().Play(true);
    }

    public void GunteObjectClose()
    {
        _gunteObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().onFinished.RemoveAllListeners();
        _gunteObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().onFinished.AddListener(GunteObjectCloseCallBack);
        _gunteObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().PlayReverse();
    }

    public void GunteObjectCloseCallBack()
    {
        // The same sequence as the hammer, for GET_GUNTE and its icon.
        _eventBitFlags |= (int)EVENT_BIT.GET_GUNTE;
        _gunteCollisionObject.SetActive(false);

        // 名前変わっててバグるから、いったん消しとくわ
        _gunteObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().onFinished.RemoveAllListeners();
        _gunteObject.SetActive(false);
    }

    public void DoorInputObjectOpen()
    {
        _doorInputObject.SetActive(true);
        _doorInputObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().Play(true);
    }

    public void DoorInputObjectClose()
    {
        _doorInputObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().onFinished.RemoveAllListeners();
        _doorInputObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().onFinished.AddListener(DoorInputObjectCloseCallBack);
        _doorInputObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().PlayReverse();
    }

    /// <summary>
    /// Closing the door input leaves its collision object active and sets no bit, so it can be
    /// opened again any number of times.
    /// </summary>
    public void DoorInputObjectCloseCallBack()
    {
        // 名前変わっててバグるから、いったん消しとくわ
        _doorInputObject.transform.GetChild(0).GetComponent<uTools.TweenScale>().onFinished.RemoveAllListeners();
        _doorInputObject.SetActive(false);
    }

    /// <summary>
    /// Each transition assumes its first-named panel is the one showing. It hides that panel, shows
    /// the other, and leaves any third panel untouched.
    /// </summary>
    public void FromDoorToRoom()
    {
        _doorPanelObject.SetActive(false);
        _roomPanelObject.SetActive(true);
    }
    public void FromRoomToDoor()
    {
        _roomPanelObject.SetActive(false);
        _doorPanelObject.SetActive(true);
    }
    public void FromRoomToEntrance()
    {
        _roomPanelObject.SetActive(false);
        _entrancePanelObject.SetActive(true);
    }
    public void FromEntranceToRoom()
    {
        _entrancePanelObject.SetActive(false);
        _roomPanelObject.SetActive(true);
    }

    // Update is called once per frame
    void Update ()
    {
        // The icons follow the flags every frame rather than being set at pick-up, so clearing a
        // bit through AndEventBit also hides its icon. GET_BROOM, STOP_STICK, GET_GROVE,
        // UNDERSTAND_PASSWORD and SET_TIME_LIMIT_STOP have no icon here.
        if ((_eventBitFlags & (int)EVENT_BIT.GET_HAMMER) != 0)
        {
            _itemHammerObject.SetActive(true);
        }
        else
        {
            _itemHammerObject.SetActive(false);
        }
        if ((_eventBitFlags & (int)EVENT_BIT.GET_HOUKI) != 0)
        {
            _itemHoukiObject.SetActive(true);
        }
        else
        {
            _itemHoukiObject.SetActive(false);
        }
        // No callback in this class sets GET_HOUKI_STICK; only OrEventBit can.
        if ((_eventBitFlags & (int)EVENT_BIT.GET_HOUKI_STICK) != 0)
        {
            _itemHoukiStickObject.SetActive(true);
        }
        else
        {
            _itemHoukiStickObject.SetActive(false);
        }
        if ((_eventBitFlags & (int)EVENT_BIT.GET_GUNTE) != 0)
        {
            _itemGunteObject.SetActive(true);
        }
        else
        {
            _itemGunteObject.SetActive(false);
        }
    }
}
