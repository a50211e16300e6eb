/*
 * Shows a loading bar and, about 0.1 seconds of real time after start or enable, loads the scene
 * named by the portal data. Update starts the loading coroutine once, guarded by loaded, and grows
 * the bar each frame regardless of real load progress.
 */
using UnityEngine;
using System.Collections;

public class LoadingScene : MonoBehaviour {
    private AsyncOperation async;
    private bool loaded;
    private float timeStart;
    public UISprite loading;
    private bool isLoadingOver;
    private float value;
    private uint shownPercent;

    void Start() {
        Platform.HideFeatureView();

        Resources.UnloadUnusedAssets();

        loaded = false;
        timeStart = Time.realtimeSinceStartup;
        if (ShellManager.Instance == null) {
            print("no shellManger!");
        }
    }

    void OnEnable() {
        timeStart = Time.realtimeSinceStartup;
    }

    void Update() {
        Time.timeScale = 1;

        // Real time is used so the delay does not depend on timeScale.
        float elapsed = Time.realtimeSinceStartup - timeStart;
        if (elapsed > 0.1f && !loaded) {
            loaded = true;

            StartCoroutine(Loading());
        }

        UpdateProgress();
    }

    void CheckLoadingOver() {
        isLoadingOver = value == 1 ? true : false;
    }

    void UpdateProgress() {
        // Steps 0, 10, … 90, then 100; at 100 the test fails, so the bar stays at full width 600.
        if (shownPercent < 99) {
            shownPercent += 10;
        }
        value = shownPercent / 100f;
        int x = (int)(600 * value);
        int y = 8;

        loading.SetDimensions (x, y);
    }

    IEnumerator Loading() {
        yield return new WaitForEndOfFrame();

        if (AppManager.Instance.PortalData != null) {
            // A LOADING portal type becomes DORM, whose enum value then serves as the build index
            // to load.
            if (AppManager.Instance.PortalData.type == E_SceneType.LOADING) {
                AppManager.Instance.PortalData.type = E_SceneType.DORM;
                AppManager.Instance.isWoman = true;
            } else {
                AppManager.Instance.isWoman = false;
            }

            async = Application.LoadLevelAsync((int)AppManager.Instance.PortalData.type);
        }

        yield return null;
    }
}
