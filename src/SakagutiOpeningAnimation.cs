/*
 * Hands control back to the scene manager when the opening finishes, then destroys the opening
 * object.
 */
using UnityEngine;

public class SakagutiOpeningAnimation : MonoBehaviour {
    public void Finish()
    {
        SingletonMonoBehaviour<SakagutiSceneManager>.Instance.OpeningFinishStart();
        Destroy(this.gameObject);
    }
}
