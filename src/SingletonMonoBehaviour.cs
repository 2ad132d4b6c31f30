/*
 * Base class giving each subclass T one shared instance. Instance looks for an existing component,
 * or else creates one on a new GameObject that survives scene loads. After OnApplicationQuit it
 * returns null, and OnDestroy clears the reference so the next call searches again.
 */
using UnityEngine;

/// <summary>
/// シングルトンによるクラスインスタンスの管理と提供を行うMonoBehaviourのベースクラスです。
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static object syncObj = new object(); //ロック用オブジェクト
    private static volatile T instance;            //volatileを付けて再代入の際の参照ミスがないように設定

    protected SingletonMonoBehaviour()
    {
    }

    /// <summary>
    /// Singleton用の静的メンバです。Get optionです。
    /// </summary>
    public static T Instance
    {
        get
        {
            if (applicationIsQuitting)
            {
                return null;
            }

            if (instance == null)
            {

                instance = FindObjectOfType<T>();


                // When more than one component of T exists, the first one found is returned
                // without creating a new one.
                if (FindObjectsOfType<T>().Length > 1)
                {
                    return instance;
                }

                if (instance == null)
                {
                    lock (syncObj)
                    {
                        // new instanceを作成
                        GameObject obj = new GameObject();

                        obj.name = typeof(T).ToString() + " (singleton)";

                        instance = obj.AddComponent<T>();

                        //Sceneが変わっても破棄しないようにする。
                        DontDestroyOnLoad(obj);

                    }
                }
            }
            return instance;
        }
        private set
        {
            instance = value;
        }
    }

    private static bool applicationIsQuitting = false;

    /// <summary>
    /// 継承先で、OnDestroyメソッドをオーバーライドしてしまうと、正しく破棄できなくなります。
    /// </summary>
    void OnApplicationQuit()
    {
        // アプリケーション終了直前にinstanceをnullにする
        applicationIsQuitting = true;
    }

    /// <summary>
    /// Every destroyed component of this type clears the shared static, even if it was not the
    /// instance being handed out.
    /// </summary>
    void OnDestroy()
    {
        // シーンが変わったタイミングで明示的にnullにする
        Instance = null;
    }
}
