/*
 * Plays sound effects and background music from one component that survives scene loads. PlaySound
 * gives up unless both parallel arrays exist and the sound setting is on. It may play a random
 * variant from a category array, then plays the audioSources entry at the id's position in
 * soundIds. Update plays ambient chatter in Normal mode and switches music sources 27 and 28 on
 * the crime level. Awake, PlaySound and Update read AppManager.Instance, so it must exist before
 * this component wakes.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    /// <summary>
    /// Parallel to audioSources: the id at index i is played by audioSources[i], and ids past the
    /// end of audioSources are ignored by PlaySound.
    /// </summary>
    public SoundIds[] soundIds;
    public AudioSource[] audioSources;


    /// <summary>
    /// Each variant array needs at least one entry, because Random.Range(0, 0) returns 0 and
    /// indexing an empty array throws.
    /// </summary>
    public AudioSource[] hitMan;
    public AudioSource[] hitWoman;

    public AudioSource[] hiMan;
    public AudioSource[] hiWoman;
    public AudioSource[] screamMan;
    public AudioSource[] hey;
    public AudioSource[] laughMan;
     
    public AudioSource newButtonClick;

    private int randomIndex;

    private float ambientTime;


    public AudioManager()
    {

    }

    void Awake() {

        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);       //转场景时 保证对象不会删除
        }
        else {
            DestroyImmediate(this.gameObject);     //删除多余对象
            // Returning here keeps a duplicate from starting the background track a second time.
            return;
        }

        PlaySound(SoundIds.BgmGame);



    }


    public void PlaySound(SoundIds soundId) {
        if (audioSources == null || soundIds == null) return;
        // With sound off, neither variants nor matched sources play; PlayNewButton and
        // PlayPlayerHi do not check this flag.
        if (!AppManager.Instance.StoreManager.settingData.sound) return;

        switch (soundId) {
            case SoundIds.Hit_man:
                randomIndex = Random.Range(0, hitMan.Length);
                hitMan[randomIndex].Play();
                break;
            case SoundIds.Hit_woman:
                randomIndex = Random.Range(0, hitWoman.Length);
                hitWoman[randomIndex].Play();
                break;
            case SoundIds.Hi_man:
                randomIndex = Random.Range(0, hiMan.Length);
                hiMan[randomIndex].Play();
                break;
            case SoundIds.Hi_woman:
                randomIndex = Random.Range(0, hiWoman.Length);
                hiWoman[randomIndex].Play();
                break;
            case SoundIds.Scream_man:
                randomIndex = Random.Range(0, screamMan.Length);
                screamMan[randomIndex].Play();
                break;
            case SoundIds.Hey:
                
                randomIndex = Random.Range(0, hey.Length);
                // Unlike the other variants, a Hey clip that is already playing is left alone
                // rather than restarted.
                if (!hey[randomIndex].isPlaying) {
                    hey[randomIndex].Play();
                }
                break;
            case SoundIds.Laugh_man:
                randomIndex = Random.Range(0, laughMan.Length);
                laughMan[randomIndex].Play();
                break;

        }


        // The switch does not return, so an id it handled still plays its soundIds match if one
        // exists; only the first match is used.
        for (int i = 0; i < soundIds.Length; i++) {
            if (soundIds[i] == soundId && i < audioSources.Length) {

                // A matched source that is still playing is not restarted, except Walk and Run,
                // which call Play again; Play on a playing AudioSource starts it over.
                if (audioSources[i].isPlaying) {
                    if (soundId == SoundIds.Walk || soundId == SoundIds.Run) {
                        audioSources[i].Play();
                    }

                    return;
                }

                audioSources[i].Play();
                break;
            }
        }

    }

    public void PlayKiss() {

        // Invoke finds the method by name, so renaming DelayPlayKiss breaks this at run time, not
        // compile time; the kiss sound comes one second later.
        Invoke("DelayPlayKiss", 1f);
    }

    private void DelayPlayKiss() {
        PlaySound(SoundIds.Kiss);
    }

    void Update() {



        if (AppManager.Instance.ModeManager.ModeType == E_GameMode.Normal) {

            ambientTime += Time.deltaTime;

            // The timer only advances in Normal mode and keeps its value in other modes; every 5
            // seconds one of four ambient ids goes through PlaySound.
            if (ambientTime > 5f) {
                ambientTime = 0;

                randomIndex = Random.Range(0, 4);
                switch (randomIndex) {
                    case 0:
                        PlaySound(SoundIds.Laugh_man);
                        break;
                    case 1:
                        PlaySound(SoundIds.Laugh_woman);
                        break;
                    case 2:
                        PlaySound(SoundIds.Talk_inside);
                        break;
                    case 3:
                        PlaySound(SoundIds.Talk_outside);
                        break;
                }

            }

        }



        //play music 28 29
        if (Application.loadedLevel != (int)E_SceneType.LOADING && AppManager.Instance.StoreManager.settingData.music) {
            // Any nonzero crime level plays source 28 and stops 27; checking isPlaying first
            // avoids restarting a track every frame.
            if (AppManager.Instance.CrimeManager.CrimeNum != 0) {
                if (!audioSources[28].isPlaying) {
                    audioSources[28].Play();
                }

                if (audioSources[27].isPlaying) {
                    audioSources[27].Stop();
                }
            }
            else {
                if (audioSources[28].isPlaying) {
                    audioSources[28].Stop();
                }

                if (!audioSources[27].isPlaying) {
                    audioSources[27].Play();
                }
            }
        }
        else {
            if (audioSources[28].isPlaying) {
                audioSources[28].Stop();
            }

            if (audioSources[27].isPlaying) {
                audioSources[27].Stop();
            }
        }


    }


    public void PlayNewButton() {

        // Repeat clicks are ignored while the sound is still playing.
        if (!newButtonClick.isPlaying) {
            newButtonClick.Play();
        }
    }


    public void PlayPlayerHi() {
        if (!hiMan[0].isPlaying) {
            hiMan[0].Play();
        }
    }
}
