using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types the text of this object's Text one character at a time. _finishShow turns true once the
/// whole text shows; NowShowFinish shows it all at once.
/// </summary>
public class TextLikeTypeEffect : MonoBehaviour {
    // 一文字ごとの表示間隔（秒）
    [SerializeField]
    private float _interval = 0.1f;

    public bool _finishShow = false;

    private Text _text;
    private string _fullText;
    private int _showCount;
    private float _time;

    void Start () {
        _text = GetComponent<Text>();
        _fullText = _text.text;
        _text.text = string.Empty;
    }

    void Update () {
        if (_finishShow) return;
        _time += Time.deltaTime;
        while (_time >= _interval && _showCount < _fullText.Length) {
            _time -= _interval;
            _showCount++;
        }
        _text.text = _fullText.Substring(0, _showCount);
        if (_showCount >= _fullText.Length) {
            _finishShow = true;
        }
    }

    // 全文を即表示する
    public void NowShowFinish () {
        _showCount = _fullText.Length;
        _text.text = _fullText;
        _finishShow = true;
    }
}
