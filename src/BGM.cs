/*
 * Keeps one background music player alive across scene loads. Awake claims the static Instance
 * slot or destroys a later duplicate, then makes sure an AudioSource exists. Start copies the
 * Inspector clip, volume and loop settings onto that source and plays it.
 */
using UnityEngine;

public class BGM : MonoBehaviour
{
    public static BGM Instance;

    [Header("BGM 设置")]
    [Tooltip("要播放的背景音乐")]
    public AudioClip bgmClip;

    [Tooltip("音量 (0-1)")]
    [Range(0f, 1f)]
    public float volume = 1f;

    [Tooltip("是否循环播放")]
    public bool loop = true;

    private AudioSource audioSource;

    void Awake()
    {
        // 检查是否已经存在 BGM 实例
        if (Instance != null)
        {
            // 如果实例已存在，销毁当前对象
            Destroy(gameObject);
            return;
        }

        // 设置单例实例
        Instance = this;

        // 确保 BGM 在场景切换时不会被销毁
        DontDestroyOnLoad(gameObject);

        // 获取或添加 AudioSource 组件
        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
    }


    void Start()
    {
        // With no clip assigned, nothing is set or played, so the AudioSource stays silent.
        if (bgmClip != null)
        {
            audioSource.clip = bgmClip;
            audioSource.volume = volume;
            audioSource.loop = loop;
            audioSource.Play();
        }
    }
}
