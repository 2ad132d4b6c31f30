/*
 * Steps through tutorial panels by a tap counter that starts at index 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class MountainCherryTutorialManager : SingletonMonoBehaviour<MountainCherryTutorialManager>
{
    [SerializeField] private List<GameObject> _panelList;

    private int _tapCount;

	// Use this for initialization
	void Start () 
    {
	
	}

    public void TapObject1()
    {
        // Hides the current panel and shows the next, so the list must hold an entry at _tapCount
        // plus one.
        _panelList[_tapCount].SetActive(false);
        _tapCount++;
        _panelList[_tapCount].SetActive(true);
    }

    public void TapObject2()
    {
        // The final tap hides the current panel and destroys the whole tutorial object.
        _panelList[_tapCount].SetActive(false);
        _tapCount++;
        Destroy(gameObject);
    }
}
