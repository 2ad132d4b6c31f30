/*
 * Closes the tutorial window by destroying the object this component is on, together with its
 * children.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToyotagiinTutorial : MonoBehaviour {
    [SerializeField]
    private List<GameObject> _panelList;

    /// <summary>
    /// チュートリアルのウィンドウを閉じて開始
    /// </summary>
    public void PanelClose()
    {
        Destroy(gameObject);
    }
}
