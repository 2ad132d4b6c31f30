/*
 * Runs one puzzle stage in which the player picks up items into four inventory slots, moves items
 * between those slots and three holders, chooses background music, and presses start to get one of
 * four finish ids. Pickups go through SetContainerItem, which fills the first empty slot and
 * points its click listener at the popup that matches the texture name. HolderAction moves a
 * holder's item back into a slot the same way. Every popup opener records itself in _nowPopup so
 * that CommonPopupClose can hide it. The flags set by the get, select and drag actions stay in
 * fields until StartButtonAction reads them, together with the holder textures, to choose Win or
 * Lose.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Single scene instance reached through SingletonMonoBehaviour. The inspector references below are
/// used without null checks, so each one that a called method touches must be assigned.
/// </summary>
public class ToyotagiinGameManager : SingletonMonoBehaviour<ToyotagiinGameManager> {

    /// <summary>
    /// Static, so it keeps its value across scene reloads for the life of the app. Start sets it on
    /// the first run, so every later load skips the opening.
    /// </summary>
    public static bool _OpeningSkip;
    //Scroll Rect for Scrolling Panels
    [SerializeField]
    public ScrollRect scrollRect;

    //Container Object for Different Panels
    [SerializeField]
    public GameObject drawerObject;
    [SerializeField]
    public GameObject windowObject;
    [SerializeField]
    public GameObject musicObject;
    [SerializeField]
    public GameObject waterObject;

    //Draggable Container for Items
    [SerializeField]
    public GameObject container1;
    [SerializeField]
    public GameObject container2;
    [SerializeField]
    public GameObject container3;
    [SerializeField]
    public GameObject container4;

    //Prefab to Instantiate
    [SerializeField]
    public GameObject musicPanel;

    //Droppable Holders
    [SerializeField]
    public GameObject holder1;
    [SerializeField]
    public GameObject holder2;
    [SerializeField]
    public GameObject holder3;

    //Small Pills Object
    [SerializeField]
    public GameObject sleepingPill;
    [SerializeField]
    public GameObject _keyObject;
    [SerializeField]
    public GameObject _taoru;
    [SerializeField]
    public GameObject _kusuriMazetaHukidasi;

    /// <summary>
    /// Backgrounds for bgOpenCloseObject. DrawerOpenAction shows index 1 while the pill is still
    /// available and index 0 after it is taken, so the list needs at least two entries.
    /// </summary>
    [SerializeField]
    public List<Texture> _carTexturelist;

    [SerializeField]
    public RawImage bgOpenCloseObject;

    //Check if Lullaby is Select
    private bool isLullabySelect;

    //Check if Window is Open
    private bool isWindowOpened;

    //Check if Small Pill is Get
    private bool isPillGet;

    public bool isPillMixWithWater;

    private bool isTaoruGet;

    [SerializeField]
    public GameObject resultPanel;
    [SerializeField]
    public GameObject winImage;
    [SerializeField]
    public GameObject loseImage;

    [SerializeField]
    public GameObject _finishManager;
    [SerializeField]
    public GameObject _MessageParentTransform;

    [SerializeField]
    public GameObject _openDoorMessage;
    [SerializeField]
    public GameObject _closeDoorMessage;

    [SerializeField]
    public GameObject _rock;
    [SerializeField]
    public GameObject _jpop;
    [SerializeField]
    public GameObject _sleepMusic;

    [SerializeField]
    public GameObject _rockSoundPanel;
    [SerializeField]
    public GameObject _jpopSoundpanel;
    [SerializeField]
    public GameObject _sleepMusicSoundPanel;

    /// <summary>
    /// Whether each song has been obtained. MusicOnAction enables a song's panel button only when
    /// its flag is set. The last of the three is initialised to true, so that panel is usable from
    /// the start.
    /// </summary>
    private bool _rockFlag;
    private bool _sleepMusicFlag;
    private bool _jpopFlag = true;

    private bool _keyFlag;
    /// <summary>
    /// Toggled by KeyOpenAction to choose between the open and close messages. It starts false, so
    /// the first call shows the open message.
    /// </summary>
    private bool _backDoorOpen;

    public static int _hintNum = 0;

    /// <summary>
    /// Read by StartButtonAction and Lose as one of the win conditions. Nothing in this class
    /// assigns it, so its value comes from whatever writes this public field.
    /// </summary>
    public bool _dragGreenTea;//ドラッグで入れるかで
    /// <summary>
    /// Recomputed from holder3 on every start press, so any earlier value is overwritten before it
    /// is read.
    /// </summary>
    public bool _nuigurumiPosition; //クリック
    [SerializeField]
    public GameObject _tutorial;

    [SerializeField]
    public GameObject _yokunemruPopup;
    [SerializeField]
    public GameObject _jpopPopup;
    [SerializeField]
    public GameObject _rockPopup;
    [SerializeField]
    public GameObject _komoriutaPopup;
    [SerializeField]
    public GameObject _otyaPopup;
    [SerializeField]
    public GameObject _nuigurumiPopup;
    [SerializeField]
    public GameObject _taoruPopup;
    [SerializeField]
    public GameObject _tibesunataorugetPopup;
    //合成タオル
    [SerializeField]
    private Texture _taoruTexture;

    /// <summary>
    /// The last popup opened, which CommonPopupClose hides. It is null until the first popup opens,
    /// and closing before then would throw.
    /// </summary>
    private GameObject _nowPopup;

    [SerializeField]
    public GameObject _startAnimation;

    public void SetTutorial(bool flag)
    {
        _tutorial.SetActive(flag);
    }
    /// <summary>
    /// Each opener stores its popup in _nowPopup before showing it, so the shared close button
    /// knows what to hide. SetContainerItem attaches these openers as click listeners on the slot
    /// buttons.
    /// </summary>
    public void YokunemuruPopup()
    {
        _nowPopup = _yokunemruPopup;
        _yokunemruPopup.SetActive(true);
    }
    public void OtyaPopup()
    {
        _nowPopup = _otyaPopup;
        _otyaPopup.SetActive(true);
    }
    public void NuigurumiPopup()
    {
        _nowPopup = _nuigurumiPopup;
        _nuigurumiPopup.SetActive(true);
    }
    public void TaoruPopup()
    {
        _nowPopup = _taoruPopup;
        _taoruPopup.SetActive(true);
    }
    public void TibesunaTaoruGetPopup()
    {
        _nowPopup = _tibesunataorugetPopup;
        _tibesunataorugetPopup.SetActive(true);
    }
    public void CommonPopupClose()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.ENTER);
        // Only closing the chibettotaoru popup changes items. Every slot whose texture has that
        // name gets _taoruTexture, a reset drag state, a click listener that opens the taoru
        // popup, and _isTaoru set. The slot then behaves like one filled by TaoruGetAction.
        if (_nowPopup == _tibesunataorugetPopup)
        {
            // The null check comes first because an empty slot has no texture whose name could be
            // read. All four slots are checked, so every matching slot is converted, not only the
            // first.
            if (container1.GetComponent<RawImage>().texture != null)
            {
                if (container1.GetComponent<RawImage>().texture.name == "chibettotaoru")
                {
                    container1.GetComponent<RawImage>().texture = _taoruTexture;
                    container1.GetComponent<DraggableScript>().ResetProperties();
                    container1.GetComponent<Button>().onClick.RemoveAllListeners();
                    container1.GetComponent<Button>().onClick.AddListener(TaoruPopup);
                    container1.GetComponent<RawImage>().SetNativeSize();
                    container1.GetComponent<ToyotagiinDragControlManager>()._isTaoru = true;
                }
            }
            if (container2.GetComponent<RawImage>().texture != null)
            {
                if (container2.GetComponent<RawImage>().texture.name == "chibettotaoru")
                {
                    container2.GetComponent<RawImage>().texture = _taoruTexture;
                    container2.GetComponent<DraggableScript>().ResetProperties();
                    container2.GetComponent<Button>().onClick.RemoveAllListeners();
                    container2.GetComponent<Button>().onClick.AddListener(TaoruPopup);
                    container2.GetComponent<ToyotagiinDragControlManager>()._isTaoru = true;
                    container2.GetComponent<RawImage>().SetNativeSize();
                }
            }
            if (container3.GetComponent<RawImage>().texture != null)
            {
                if (container3.GetComponent<RawImage>().texture.name == "chibettotaoru")
                {
                    container3.GetComponent<RawImage>().texture = _taoruTexture;
                    container3.GetComponent<DraggableScript>().ResetProperties();
                    container3.GetComponent<Button>().onClick.RemoveAllListeners();
                    container3.GetComponent<Button>().onClick.AddListener(TaoruPopup);
                    container3.GetComponent<ToyotagiinDragControlManager>()._isTaoru = true;
                    container3.GetComponent<RawImage>().SetNativeSize();
                }
            }
            if (container4.GetComponent<RawImage>().texture != null)
            {
                if (container4.GetComponent<RawImage>().texture.name == "chibettotaoru")
                {
                    container4.GetComponent<RawImage>().texture = _taoruTexture;
                    container4.GetComponent<DraggableScript>().ResetProperties();
                    container4.GetComponent<Button>().onClick.RemoveAllListeners();
                    container4.GetComponent<Button>().onClick.AddListener(TaoruPopup);
                    container4.GetComponent<ToyotagiinDragControlManager>()._isTaoru = true;
                    container4.GetComponent<RawImage>().SetNativeSize();
                }
            }
        }
        // Hides whichever popup was opened last, whether or not the slot conversion above ran.
        _nowPopup.SetActive(false);
    }
    // Use this for initialization
    void Start ()
    {
        // The stage title and the opening BGM are set on every load, whether or not the opening is
        // skipped.
        SingletonMonoBehaviour<GameSceneHeaderManager>.Instance.SetStageTitle("パワハラ議員を眠らせろ！");

		SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.SOUND_ID.HANNINNHA);
        // On the first load of a session the flag is false, so the start animation and tutorial
        // stay and the keyboard sound plays. The flag is then set, so later loads destroy the
        // animation and hide the tutorial at once.
        if (_OpeningSkip)
        {
            Destroy(_startAnimation);
            _tutorial.SetActive(false);
        } else
        {
            _OpeningSkip = true;
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.KEY_BOARD);
        }
    }

    //For Arrow Button to Scroll Different Panels
    public void ArrowButtonAction(float position)
    {
        // A ScrollRect's normalized horizontal position runs from 0 at the left edge to 1 at the
        // right, so each arrow button passes its target panel's place on that scale.
        scrollRect.horizontalNormalizedPosition = position;
    }

    //For Opening and Closing Small Pill Container
    public void DrawerOpenAction()
    {
        // The branch depends on whether the pill was taken, not on a stored open state. Until
        // PillGetAction succeeds, every call shows background 1 and fades the pill in. Afterwards,
        // every call hides the pill and shows background 0.
        if (isPillGet)
        {
            sleepingPill.SetActive(false);
            bgOpenCloseObject.texture = _carTexturelist[0];
        } else
        {
            bgOpenCloseObject.texture = _carTexturelist[1];
            sleepingPill.SetActive(true);
            var animFade = sleepingPill.GetComponent<uTools.TweenAlpha>();
            animFade.Play(true);
        }
    }
    public void KeyOpenAction()
    {
        if (!_backDoorOpen)
        {
            _backDoorOpen = true;
            // A new copy of the message template is made on each call and destroyed after 2
            // seconds, so quick repeated taps can leave several copies on screen at once.
            var anim = Instantiate(_openDoorMessage);
            // SetParent keeps the world position. The scale is then reset to 1 and the copy is
            // placed on the template's world position, so it appears exactly where the template
            // sits whatever the parent's transform.
            anim.transform.SetParent(_MessageParentTransform.transform, true);
            anim.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            anim.transform.position = _openDoorMessage.transform.position;
            anim.SetActive(true);
            Destroy(anim, 2.0f);
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.OPEN_DOOR);
        }
        else
        {
            _backDoorOpen = false;
            var anim = Instantiate(_closeDoorMessage);
            anim.transform.SetParent(_MessageParentTransform.transform, true);
            anim.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            anim.transform.position = _closeDoorMessage.transform.position;
            anim.SetActive(true);
            Destroy(anim, 2.0f);
            // Closing plays the same door sound as opening.
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.OPEN_DOOR);
        }
    }

    //For Opening and Closing Music Container
    public void MusicOnAction()
    {
        // Each song panel's button is enabled only once its flag is set. Its first child is shown
        // while the song is not yet obtained and hidden after. With only the starting flag set,
        // the first call leaves just the jpop panel clickable.
        if (_jpopFlag || _rockFlag || _sleepMusicFlag)
        {
            if (_rockFlag)
            {
                _rockSoundPanel.GetComponent<Button>().enabled = true;
                _rockSoundPanel.transform.GetChild(0).gameObject.SetActive(false);
            } else
            {
                _rockSoundPanel.GetComponent<Button>().enabled = false;
                _rockSoundPanel.transform.GetChild(0).gameObject.SetActive(true);
            }

            if (_jpopFlag)
            {
                _jpopSoundpanel.GetComponent<Button>().enabled = true;
                _jpopSoundpanel.transform.GetChild(0).gameObject.SetActive(false);
             
            }
            else
            {
                _jpopSoundpanel.GetComponent<Button>().enabled = false;
                _jpopSoundpanel.transform.GetChild(0).gameObject.SetActive(true);
            }

            if (_sleepMusicFlag)
            {
                _sleepMusicSoundPanel.GetComponent<Button>().enabled = true;
                _sleepMusicSoundPanel.transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                _sleepMusicSoundPanel.GetComponent<Button>().enabled = false;
                _sleepMusicSoundPanel.transform.GetChild(0).gameObject.SetActive(true);
            }

            // Opens the music panel with the scale tween. MusicSelectButtonAction plays the same
            // tween with false to close it.
            var tween = musicPanel.GetComponent<uTools.TweenScale>();
            tween.Play(true);
        }
    }

    //For Getting Water Item
    public void WaterAction()
    {
        // Among the three pickup actions, only the otya item is added with canReceiveIngredience
        // true. The water object hides only if a slot was free, but the popup opens either way.
        if (SetContainerItem(Resources.Load("Toyotagiin/otya") as Texture2D,false,true))
        {
            waterObject.SetActive(false);
        }
        _nowPopup = _otyaPopup;
        _otyaPopup.SetActive(true);
    }

    //For Droppable Holders
    public void HolderAction(int index)
    {
        // Index 1 and 2 choose those holders, and any other value falls through to holder3. The
        // holder's item goes to the first free slot with the holder's canReceiveIngredient. The
        // holder is cleared and reset only when that succeeds, so with all four slots full the
        // item stays where it is.
        if (index == 1)
        {
            if (holder1.GetComponent<RawImage>().texture != null)
            {
                if (SetContainerItem(holder1.GetComponent<RawImage>().texture, false, holder1.GetComponent<DroppableScript>().canReceiveIngredient))
                {
                    holder1.GetComponent<RawImage>().texture = null;
                    // Alpha 0 hides the now-empty holder image.
                    holder1.GetComponent<RawImage>().color = new Color(255, 255, 255, 0);
                    holder1.GetComponent<DroppableScript>().ResetProperties();
                }
            }
        }
        else if (index == 2)
        {
            if (holder2.GetComponent<RawImage>().texture != null)
            {
                if (SetContainerItem(holder2.GetComponent<RawImage>().texture, false, holder2.GetComponent<DroppableScript>().canReceiveIngredient))
                {
                    holder2.GetComponent<RawImage>().texture = null;
                    holder2.GetComponent<RawImage>().color = new Color(255, 255, 255, 0);
                    holder2.GetComponent<DroppableScript>().ResetProperties();
                }
            }
        }
        else
        {
            if (holder3.GetComponent<RawImage>().texture != null)
            {
                if (SetContainerItem(holder3.GetComponent<RawImage>().texture, false, holder3.GetComponent<DroppableScript>().canReceiveIngredient))
                {
                    holder3.GetComponent<RawImage>().texture = null;
                    holder3.GetComponent<RawImage>().color = new Color(255, 255, 255, 0);
                    holder3.GetComponent<DroppableScript>().ResetProperties();
                }
            }
        }
    }

    //For Setting Image In Container Objects and It's Properties As well
    private bool SetContainerItem(Texture texture, bool isIngredient, bool canReceiveIngredience)
    {
        // Fills the first slot with no texture, checking container1 through container4 in order,
        // and returns false when all four are occupied. For example, if slot 1 is full and slot 2
        // is empty, the item lands in slot 2 and slots 3 and 4 are untouched. The texture name
        // chooses the click popup: otya, chibettotaoru, kusuri and taoru each replace all
        // listeners, and any other name keeps the slot's old ones. _isTaoru ends true only for
        // taoru. Because the name is read first, texture must not be null when a slot is free.
        if (container1.GetComponent<RawImage>().texture == null)
        {
            if (texture.name == "otya")
            {
                container1.GetComponent<Button>().onClick.RemoveAllListeners();
                container1.GetComponent<Button>().onClick.AddListener(OtyaPopup);
                container1.GetComponent<ToyotagiinDragControlManager>()._isTaoru = false;
            }
            if (texture.name == "chibettotaoru")
            {
                container1.GetComponent<Button>().onClick.RemoveAllListeners();
                container1.GetComponent<Button>().onClick.AddListener(TibesunaTaoruGetPopup);
                container1.GetComponent<ToyotagiinDragControlManager>()._isTaoru = false;
            }
            if (texture.name == "kusuri")
            {
                container1.GetComponent<Button>().onClick.RemoveAllListeners();
                container1.GetComponent<Button>().onClick.AddListener(YokunemuruPopup);
                container1.GetComponent<ToyotagiinDragControlManager>()._isTaoru = false;
            }
            if (texture.name == "taoru")
            {
                container1.GetComponent<Button>().onClick.RemoveAllListeners();
                container1.GetComponent<Button>().onClick.AddListener(TaoruPopup);
                container1.GetComponent<ToyotagiinDragControlManager>()._isTaoru = true;
            }
            // isIngredient ends true only for a kusuri texture, whatever value was passed in. A
            // kusuri item moved back from a holder is therefore still marked as an ingredient.
            DraggableScript draggable = container1.GetComponent<DraggableScript>();
            draggable.isIngredient = isIngredient;
            if (texture.name == "kusuri")
            {
                draggable.isIngredient = true;
            }
            else
            {
                draggable.isIngredient = false;
            }
            draggable.canReceiveIngredience = canReceiveIngredience;
            container1.GetComponent<RawImage>().texture = texture;
            // Full alpha and native size make the slot show the texture at its own pixel size.
            container1.GetComponent<RawImage>().color = new Color(255, 255, 255, 255);
            container1.GetComponent<RawImage>().SetNativeSize();
            return true;
        }
        // Same steps as slot 1. This block is reached only when container1 already holds a
        // texture.
        if (container2.GetComponent<RawImage>().texture == null)
        {
            if (texture.name == "otya")
            {
                container2.GetComponent<Button>().onClick.RemoveAllListeners();
                container2.GetComponent<Button>().onClick.AddListener(OtyaPopup);
                container2.GetComponent<ToyotagiinDragControlManager>()._isTaoru = false;
            }
            if (texture.name == "chibettotaoru")
            {
                container2.GetComponent<Button>().onClick.RemoveAllListeners();
                container2.GetComponent<Button>().onClick.AddListener(TibesunaTaoruGetPopup);
                container2.GetComponent<ToyotagiinDragControlManager>()._isTaoru = false;
            }
            if (texture.name == "kusuri")
            {
                container2.GetComponent<Button>().onClick.RemoveAllListeners();
                container2.GetComponent<Button>().onClick.AddListener(YokunemuruPopup);
                container2.GetComponent<ToyotagiinDragControlManager>()._isTaoru = false;
            }
            if (texture.name == "taoru")
            {
                container2.GetComponent<Button>().onClick.RemoveAllListeners();
                container2.GetComponent<Button>().onClick.AddListener(TaoruPopup);
                container2.GetComponent<ToyotagiinDragControlManager>()._isTaoru = true;
            }
            DraggableScript draggable = container2.GetComponent<DraggableScript>();
            draggable.isIngredient = isIngredient;
            if (texture.name == "kusuri")
            {
                draggable.isIngredient = true;
            }
            else
            {
                draggable.isIngredient = false;
            }
            draggable.canReceiveIngredience = canReceiveIngredience;
            container2.GetComponent<RawImage>().texture = texture;
            container2.GetComponent<RawImage>().color = new Color(255, 255, 255, 255);
            container2.GetComponent<RawImage>().SetNativeSize();
            return true;
        }
        // Same steps again. This block is reached only when the first two slots are occupied.
        if (container3.GetComponent<RawImage>().texture == null)
        {
            if (texture.name == "otya")
            {
                container3.GetComponent<Button>().onClick.RemoveAllListeners();
                container3.GetComponent<Button>().onClick.AddListener(OtyaPopup);
                container3.GetComponent<ToyotagiinDragControlManager>()._isTaoru = false;
            }
            if (texture.name == "chibettotaoru")
            {
                container3.GetComponent<Button>().onClick.RemoveAllListeners();
                container3.GetComponent<Button>().onClick.AddListener(TibesunaTaoruGetPopup);
                container3.GetComponent<ToyotagiinDragControlManager>()._isTaoru = false;
            }
            if (texture.name == "kusuri")
            {
                container3.GetComponent<Button>().onClick.RemoveAllListeners();
                container3.GetComponent<Button>().onClick.AddListener(YokunemuruPopup);
                container3.GetComponent<ToyotagiinDragControlManager>()._isTaoru = false;
            }
            if (texture.name == "taoru")
            {
                container3.GetComponent<Button>().onClick.RemoveAllListeners();
                container3.GetComponent<Button>().onClick.AddListener(TaoruPopup);
                container3.GetComponent<ToyotagiinDragControlManager>()._isTaoru = true;
            }
            DraggableScript draggable = container3.GetComponent<DraggableScript>();
            draggable.isIngredient = isIngredient;
            if (texture.name == "kusuri")
            {
                draggable.isIngredient = true;
            }
            else
            {
                draggable.isIngredient = false;
            }
            draggable.canReceiveIngredience = canReceiveIngredience;
            container3.GetComponent<RawImage>().texture = texture;
            container3.GetComponent<RawImage>().color = new Color(255, 255, 255, 255);
            container3.GetComponent<RawImage>().SetNativeSize();
            return true;
        }
        // The last slot, used only when the first three are occupied.
        if (container4.GetComponent<RawImage>().texture == null)
        {
            if (texture.name == "otya")
            {
                container4.GetComponent<Button>().onClick.RemoveAllListeners();
                container4.GetComponent<Button>().onClick.AddListener(OtyaPopup);
                container4.GetComponent<ToyotagiinDragControlManager>()._isTaoru = false;
            }
            if (texture.name == "chibettotaoru")
            {
                container4.GetComponent<Button>().onClick.RemoveAllListeners();
                container4.GetComponent<Button>().onClick.AddListener(TibesunaTaoruGetPopup);
                container4.GetComponent<ToyotagiinDragControlManager>()._isTaoru = false;
            }
            if (texture.name == "kusuri")
            {
                container4.GetComponent<Button>().onClick.RemoveAllListeners();
                container4.GetComponent<Button>().onClick.AddListener(YokunemuruPopup);
                container4.GetComponent<ToyotagiinDragControlManager>()._isTaoru = false;
            }
            if (texture.name == "taoru")
            {
                container4.GetComponent<Button>().onClick.RemoveAllListeners();
                container4.GetComponent<Button>().onClick.AddListener(TaoruPopup);
                container4.GetComponent<ToyotagiinDragControlManager>()._isTaoru = true;
            }
            DraggableScript draggable = container4.GetComponent<DraggableScript>();
            draggable.isIngredient = isIngredient;
            if (texture.name == "kusuri")
            {
                draggable.isIngredient = true;
            }
            else
            {
                draggable.isIngredient = false;
            }
            draggable.canReceiveIngredience = canReceiveIngredience;
            container4.GetComponent<RawImage>().texture = texture;
            container4.GetComponent<RawImage>().color = new Color(255, 255, 255, 255);
            container4.GetComponent<RawImage>().SetNativeSize();
            return true;
        }
        // Every slot is occupied. Callers then leave their source object or holder as it was.
        return false;
    }

    //For Lullaby Music Selection
    public void MusicSelectButtonAction(int index)
    {
        // Closes the panel and plays the click sound for any index. Only 1, 2 and 3 change the BGM
        // and isLullabySelect, so any other value keeps the previous choice. Only the last valid
        // pick counts at start: choosing 3 and then 1 clears isLullabySelect again.
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.ENTER);
        var tween = musicPanel.GetComponent<uTools.TweenScale>();
        tween.Play(false);

        if (index == 1)
        {
            isLullabySelect = false;
            SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.SOUND_ID.DOTABATA);
        } else if (index == 2)
        {
            isLullabySelect = false;
            // Index 2 brings back the same BGM that Start plays.
            SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.SOUND_ID.HANNINNHA);
        } else if (index == 3)
        {
            isLullabySelect = true;
            SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.SOUND_ID.BOTIBOTI);
        }
    }

    //For Getting pill by Opening Small Pill Container
    public void PillGetAction()
    {
        // The pill goes in as an ingredient that cannot receive one. On success isPillGet flips,
        // so DrawerOpenAction takes its other branch from then on, and the drawer's text reads
        // Close. The popup opens even when no slot was free.
        if (SetContainerItem(Resources.Load("Toyotagiin/kusuri") as Texture2D, true, false))
        {
            var text = drawerObject.GetComponentInChildren<Text>();
            isPillGet = true;
            sleepingPill.SetActive(false);
            text.text = "Close";
        }
        _nowPopup = _yokunemruPopup;
        _yokunemruPopup.SetActive(true);

    }
    public void TaoruGetAction()
    {
        // Like WaterAction, but with the taoru texture and canReceiveIngredience false. _taoru
        // hides only when a slot took the item.
        if (SetContainerItem(Resources.Load("Toyotagiin/taoru") as Texture2D, false, false))
        {
            _taoru.SetActive(false);
        }
        _nowPopup = _taoruPopup;
        _taoruPopup.SetActive(true);
    }

    /// <summary>
    /// Shows the _rock pickup only until rockGetAndFinish sets _rockFlag. After that, calls do
    /// nothing.
    /// </summary>
    public void rockGetAction()
    {
        if (!_rockFlag)
        {
            _rock.SetActive(true);
        }
    }
    /// <summary>
    /// Marks the rock song as obtained so MusicOnAction enables its panel, hides the pickup, and
    /// opens its popup through _nowPopup.
    /// </summary>
    public void rockGetAndFinish()
    {
        _rockFlag = true;
        _rock.SetActive(false);
        _nowPopup = _rockPopup;
        _rockPopup.SetActive(true);
    }
    public void JpopGetAction()
    {
        // _jpopFlag starts true and nothing clears it, so this path is always skipped.
        // Normally this acts as a tap on holder 2 and pulls its item back into inventory.
        if (!_jpopFlag)
        {
            _jpop.SetActive(true);
        } else
        {
            HolderAction(2);
        }
        
    }
    /// <summary>
    /// Hides the jpop pickup and opens its popup through _nowPopup, the same pattern as the other
    /// two songs.
    /// </summary>
    public void JpopGetAndFinish()
    {
        _jpopFlag = true;
        _jpop.SetActive(false);
        _nowPopup = _jpopPopup;
        _jpopPopup.SetActive(true);
    }

    /// <summary>
    /// Shows the _sleepMusic pickup only until SleepMusicGetAndFinish sets its flag.
    /// </summary>
    public void SleepMusicGetAction()
    {
        if (!_sleepMusicFlag)
        {
            _sleepMusic.SetActive(true);
        }
    }
    /// <summary>
    /// Unlocks the sleep music panel for MusicOnAction and opens the komoriuta popup through
    /// _nowPopup.
    /// </summary>
    public void SleepMusicGetAndFinish()
    {
        _sleepMusicFlag = true;
        _sleepMusic.SetActive(false);
        _nowPopup = _komoriutaPopup;
        _komoriutaPopup.SetActive(true);
    }
    //For Start Button
    public void StartButtonAction()
    {
        // A win needs all four of these: holder3 empty or holding anything but chibetto, the last
        // music pick being index 3, _dragGreenTea set, and otya in holder2. For example, with the
        // lullaby picked, otya in holder2 and _dragGreenTea true, chibetto in holder3 still makes
        // _nuigurumiPosition false and leads to Lose.
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE2((int)SoundManager.SE_ID.SELECT);
        Texture holder3Texture = holder3.GetComponent<RawImage>().texture;

        if (holder3Texture != null)
        {
            // An empty holder3 counts the same as a non-chibetto item, so _nuigurumiPosition is
            // false only when chibetto sits there.
            if (holder3Texture.name == "chibetto") //1
            {
                _nuigurumiPosition = false;
            }
            else
            {
                _nuigurumiPosition = true;
            }
        } else //2
        {
            _nuigurumiPosition = true;
        }
        bool otyaFlag = false;
        // Only the name of holder2's texture is checked here. _dragGreenTea is a separate flag
        // that must also be set.
        Texture holder2Texture = holder2.GetComponent<RawImage>().texture;
        if (holder2Texture != null)
        {
            if (holder2Texture.name == "otya") //1
            {
                otyaFlag = true;
            }
        }

        if (_nuigurumiPosition && isLullabySelect && _dragGreenTea && otyaFlag)
        {
            Win();
        }
        else
        {
            Lose();
        }
    }
    private void Win()
    {
        // Win passes finish id 0. Lose supplies ids 1 to 3.
        _finishManager.SetActive(true);
        _finishManager.GetComponent<ToyotagiinSceneFinishAnimation>().StartCarInAnimation(0);
    }
    private void Lose()
    {
        // Lose recomputes otyaFlag from holder2 rather than receiving it from StartButtonAction.
        // It gives id 1 when both tea conditions hold but the music is wrong, id 2 when the music
        // is right but a tea condition fails, and id 3 otherwise. In the example above,
        // isLullabySelect rules out 1 and both tea conditions rule out 2, so it ends at 3. With
        // both music and tea wrong it is also 3.
        _finishManager.SetActive(true);
        // Starts at -1, but every branch below replaces it before use.
        int FinishId = -1;
        bool otyaFlag = false;
        Texture holder2Texture = holder2.GetComponent<RawImage>().texture;
        if (holder2Texture != null)
        {
            if (holder2Texture.name == "otya") //1
            {
                otyaFlag = true;
            }
        }
        if (_dragGreenTea && otyaFlag && !isLullabySelect) // 右上
        {
            FinishId = 1;
        }
        else if ((!_dragGreenTea || !otyaFlag) && isLullabySelect) //左上
        {
            FinishId = 2;
        }
        else  //右下
        {
            FinishId = 3;
        }
        
        _finishManager.GetComponent<ToyotagiinSceneFinishAnimation>().StartCarInAnimation(FinishId);
    }


}
