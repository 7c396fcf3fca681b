/*
 * Plays background music and sound effects through two AudioSources, loading clips from Resources
 * by enum name. Music remembers its last index, so replaying it only resumes playback and restores
 * full volume, while a timed stop fades volume in a coroutine that PlayBGM cancels. Effects are
 * cached per name, limited to one play per name per frame, and share one source whose loop a new
 * effect cancels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// サウンド管理
public class SoundManager : Singleton<SoundManager>
{
    private Dictionary<string, AudioClip> cachedAudioClipDic = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Names already played this frame; Update clears it, so a second request for the same SE
    /// within one frame is dropped.
    /// </summary>
    private Dictionary<string, int> playSEDic = new Dictionary<string, int>();

    [SerializeField]
    private AudioSource m_AudioSourceBGM = null;
    [SerializeField]
    private AudioSource m_AudioSourceSE = null;

    // 直前のBGMのインデックス
    public BGM lastBgmIndex
    {
        get;
        private set;
    }

    void Start()
    {
    }

    private void Update()
    {
        playSEDic.Clear();
    }

    /// <summary>
    /// BGM再生
    /// </summary>
    public void PlayBGM(BGM index, bool isLoop = true, System.Action onPlay = null)
    {
        //フェードアウトを止める
        StopCoroutine("FadeOutBGM");

        //BGMを止める場合処理
        if (index == BGM.None)
        {
            this.StopBGM();
            if (onPlay != null) { onPlay(); }
            return;
        }

        if (null == this.m_AudioSourceBGM) { return; }

        // 同じBGMの場合は、再生していなければ再開する
        if (this.lastBgmIndex == index)
        {
            if (m_AudioSourceBGM.isPlaying == false)
            {
                m_AudioSourceBGM.Play();
            }
            this.m_AudioSourceBGM.volume = 1f; // 音量を戻す
            return;
        }
        this.lastBgmIndex = index;

        // The path is the enum name, e.g. BGM.home loads Sounds/BGM/home.
        var clip = Resources.Load("Sounds/BGM/" + index.ToString()) as AudioClip;

        if (clip == null)
        {
            return;
        }

        //すでに違う音声が設定されていたら消す
        if (m_AudioSourceBGM.clip != null) {　m_AudioSourceBGM.clip = null;　}

        this.m_AudioSourceBGM.transform.parent = this.transform;

        this.m_AudioSourceBGM.clip = clip;
        this.m_AudioSourceBGM.volume = 1f; // 音量を戻す
        this.m_AudioSourceBGM.loop = isLoop;
        this.m_AudioSourceBGM.Play();

        if (onPlay != null) { onPlay(); }
    }

    /// <summary>
    /// BGM停止
    /// </summary>
    public void StopBGM(float time = 0f)
    {
        if (time <= 0) {

            if (this.m_AudioSourceBGM != null) {
                this.m_AudioSourceBGM.Stop();
            }
        }
        else {
            // The fade only lowers volume and never calls Stop; a later PlayBGM stops the
            // coroutine and sets volume back to 1.
            StartCoroutine("FadeOutBGM", time);
        }
    }

    /// <summary>
    /// フェードアウトしていく
    /// </summary>
    private IEnumerator FadeOutBGM(float duration)
    {
        var currentTime = 0f;
        float waitTime = 0.02f;

        var firstVol = m_AudioSourceBGM.volume;

        while (duration > currentTime) {

            // Time advances by Time.fixedDeltaTime per step rather than by measured time; with
            // 0.02, duration 1 gives 50 steps and volume falls 0.98, 0.96 and so on to 0.
            currentTime += Time.fixedDeltaTime;
            m_AudioSourceBGM.volume = Mathf.Clamp01(firstVol * (duration - currentTime) / duration);
            yield return new WaitForSeconds(waitTime);
        }
    }

    /// <summary>
    /// BGMが鳴っているか
    /// </summary>
    public bool IsPlayingBGM()
    {
        if (null == this.m_AudioSourceBGM) { return (false); }
        if (null == this.m_AudioSourceBGM.clip) { return (false); }

        return (this.m_AudioSourceBGM.isPlaying);
    }

    /// <summary>
    /// 直前のBGMを再生
    /// </summary>
    public void ResumeBGM()
    {
        // Skips only BGM.None (-1); PlayBGM never stores None, and the initial value 0 passes this
        // check.
        if ((int)this.lastBgmIndex > -1)
        {
            this.PlayBGM(lastBgmIndex);
        }
    }

    /// <summary>
    /// SE再生
    /// </summary>
    public void PlaySE(SE index, bool isLoop = false, float octa = 0)
    {
        var filename = index.ToString();
        PlaySE(filename, 1f, isLoop, octa);
    }

    private void PlaySE(string name, float volume, bool isLoop, float octa = 0f)
    {
        if (playSEDic.ContainsKey(name)) { return; }

        playSEDic.Add(name, 1);

        AudioClip clip = null;

        // Missing files are cached as null too, so Resources.Load runs at most once per name.
        if (cachedAudioClipDic.ContainsKey(name))
        {
            clip = cachedAudioClipDic[name];
        }
        else {
            clip = Resources.Load("Sounds/SE/" + name) as AudioClip;
            cachedAudioClipDic.Add(name, clip);
        }

        // Any new SE, looping or not, first stops a running loop, so only one looped SE plays at a
        // time.
        if (m_AudioSourceSE.loop) { StopSELoop(); }

        // octa counts semitones: 12 gives pitch 2, -12 gives 0.5, and 0 leaves it at 1.
        this.m_AudioSourceSE.pitch = Mathf.Pow(2, octa / 12);

        if (isLoop)
        {
            m_AudioSourceSE.loop = true;
            m_AudioSourceSE.clip = clip;
            m_AudioSourceSE.Play();
        }
        else
        {
            if (clip != null)
            {
                m_AudioSourceSE.PlayOneShot(clip, volume);
            }
        }
    }

    /// <summary>
    /// SEを止める
    /// </summary>
    public void StopSELoop()
    {
        m_AudioSourceSE.Stop();
        m_AudioSourceSE.loop = false;
    }

    // BGMの種類
    public enum BGM
    {
        /// <summary>
        /// Names double as file names under Sounds/BGM via ToString; None (-1) makes PlayBGM stop
        /// instead of load.
        /// </summary>
        home = 1,
        None = -1,
    }

    // SEの種類
    public enum SE
    {
        // 共通
        common_click = 1,    // タップ（決定音）
        common_close = 2,           // クローズ
        common_next = 3,            // 進む音
        get_item = 11, // アイテム取得
        get_rare_item = 12,    // レア個体生成
        get_coin = 13,    // コイン加算
        get_reward = 14,    // 報酬獲得
        mission_received = 21,    // 報酬受け取り

        user_levelup = 31,    // ユーザーレベルアップ
        game_success = 41,    // ゲーム成功
        game_result = 42,    // ゲームリザルト

        insect_evolve = 51,    // 進化開始
        insect_evolve_finish = 52,    // 進化完了
        insect_release = 53, // 解き放つ

        /// <summary>
        /// Names map to files under Sounds/SE; PlaySE has no special case for None.
        /// </summary>
        None = -1,
    }

}
