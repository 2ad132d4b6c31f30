/*
 * Plays background music on one AudioSource and sound effects on two others, picking clips by int
 * index into serialized lists. A sound flag gates playback: turning it off stops all three
 * sources, and turning it on restarts the BGM if a clip is set. As a SingletonMonoBehaviour it is
 * reached through Instance and kept across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// サウンドマネージャー
/// </summary>
public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
    [SerializeField]
    private AudioSource _audioPlayerBGM;
    [SerializeField]
    private AudioSource _audioPlayerSE;
    [SerializeField]
    private AudioSource _audioPlayerSE2;
    [SerializeField]
    private List<AudioClip> _bgmList;
    [SerializeField]
    private List<AudioClip> _seList;

    // サウンドON/OFFフラグ
    private bool _SoundOnOff = true;


    /// <summary>
    /// PlayBGM and PlaySE take plain int indexes. These enums number from 0, so a cast value can
    /// serve as a list position.
    /// </summary>
    public enum SOUND_ID
    {
        FANFARE = 0,
        JINGLE,
        BOTIBOTI,
        DOTABATA,
        HANNINNHA,
        HONWAKAPAPPA,
        BATTLE_VOICE
    }

    public enum SE_ID
    {
        HOKORI = 0,
        HOKORI2,
        KICK,
        KEY_BOARD,
        GAME_OVER,
        GAME_OVER2,
        SHATTER,
        SELECT,
        TIBETTO_SUNATORI,
        DRIVE,
        PUNCH,
        PIKOPIKO,
        KNOCK_DOWN,
        VICTORY,
        SPECIAL_SKILL,
        ENTER,
        CAR,
        OPEN_DOOR,
        VICTORY_2
    }

    public void SetSoundOnOff(bool flag)
    {
        _SoundOnOff = flag;
        // Play starts the assigned clip from the beginning, so turning sound back on restarts the
        // BGM rather than resuming it.
        if (_SoundOnOff)
        {
            // ONにしたときにBGMが停止していたら再生させる
            if (_audioPlayerBGM.clip != null)
            {
                _audioPlayerBGM.Play();
            }
        }
        else
        {
            // OFF時は全て停止する
            StopBGM();
            _audioPlayerSE.Stop();
            _audioPlayerSE2.Stop();
        }
    }

    public bool GetSoundOnOff()
    {
        return _SoundOnOff;
    }

    public void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    public void PlayBGM(int index)
    {
        // The clip is assigned even while sound is off, so a later SetSoundOnOff(true) plays the
        // most recently requested track.
        _audioPlayerBGM.clip = _bgmList[index];
        if (_SoundOnOff)
        {
            _audioPlayerBGM.Play();
        }
    }
    public void PauseBGM()
    {
        _audioPlayerBGM.Pause();
    }
    public void StopBGM()
    {
        _audioPlayerBGM.Stop();
    }

    public void PlaySE(int index)
    {
        if (_SoundOnOff)
        {
            // While sound is off the effect clip is not even assigned, so nothing is queued to
            // play later. PlaySE2 behaves the same on the second source.
            _audioPlayerSE.clip = _seList[index];
            _audioPlayerSE.Play();
        }
    }
    public void StopSE()
    {
        _audioPlayerSE.Stop();
    }

    public void PlaySE2(int index)
    {
        if (_SoundOnOff)
        {
            _audioPlayerSE2.clip = _seList[index];
            _audioPlayerSE2.Play();
        }
    }

    public void StopSE2()
    {
        _audioPlayerSE2.Stop();
    }

    // スリープ/ホームボタン
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // 一時停止した
        }
        else
        {
            // 起動してきた
        }
    }
}
