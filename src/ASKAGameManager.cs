using UnityEngine;

/// <summary>
/// ASKAステージのマネージャ
/// </summary>
public class ASKAGameManager : MonoBehaviour {
    //初回オープニングスキップ
    public static bool _openingSkip;
}
