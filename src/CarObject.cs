/*
 * Handles the player car's trigger. Anything entering it with an enemy component is knocked away.
 * The stage is then lost, unless the scene's muteki flag is set, which absorbs the hit and clears
 * itself 0.5 s later.
 */
using UnityEngine;

public class CarObject : MonoBehaviour {
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.GetComponent<EnemyObject>() != null)
        {
            other.gameObject.GetComponent<EnemyObject>().CollisionDeath();
        }

        if (other.gameObject.GetComponent<EnemyTapFoxObject>() != null)
        {
            other.gameObject.GetComponent<EnemyTapFoxObject>().CollisionDeath();
        }

        if (InstaInoueSceneManager.Instance._mutekiMode)
        {
            // The delay is in scaled time. Any other hit within those 0.5 s also returns here
            // without losing.
            Invoke("UseMuteki", 0.5f);
            return;
        }

        InstaInoueSceneManager.Instance.Lose();

    }

    public void UseMuteki()
    {
        InstaInoueSceneManager.Instance._mutekiMode = false;
    }
}
