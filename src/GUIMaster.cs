/*
 * Drives the in-game HUD and the pause and graphics menus. It fills the health and hunger bars,
 * spawns fading gather notifications, and turns menu toggles and sliders into camera, terrain,
 * quality and resolution settings. Each settings handler applies its control's current value and
 * writes it to ObscuredPrefs. LoadSettings restores saved values into the controls and then calls
 * those same handlers, so loading and changing a setting share one path. Leaving for the main menu
 * saves the inventory, runs a ten-second countdown and then disconnects from Photon.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using GoogleMobileAds.Api;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Security.Cryptography;
using UnityStandardAssets.ImageEffects;

public class GUIMaster : MonoBehaviour 
{
    /// <summary>
    /// Static, so other scripts can read the pause state without a reference; Start resets it to
    /// false.
    /// </summary>
    public static bool isPaused;
    
    public Text interactiveText;
    public Image deathScreen;

    public Image healthImage;
    public Image hungerImage;

    public Toggle bloomEffectsToggle;
    public Toggle colorEffectsToggle;
    public Toggle fps30Toggle;
    public Toggle halfScreenToggle;
    public Toggle fogToggle;
    public Toggle grassToggle;

    public Slider qualityLevelSlider;
    public Slider sensitivitySlider;
    public Slider drawDistanceSlider;
    public Slider fogDensitySlider;

    public GameObject quickAccess;
    public GameObject pauseButton;
    public GameObject pauseMenu;
    public GameObject graphicsMenu;

    public RectTransform gatheringUIPrefab;
    public RectTransform gatheringUIContent;

    private BannerView banner;

    void Start()
    {
        // Each size is written only once, so every later half-resolution switch scales from the
        // first-seen screen size and not from an already reduced one.
        if (!ObscuredPrefs.HasKey("OriginalWidth"))
            ObscuredPrefs.SetInt("OriginalWidth", Screen.width);
        if (!ObscuredPrefs.HasKey("OriginalHeight"))
            ObscuredPrefs.SetInt("OriginalHeight", Screen.height);

        isPaused = false;
    }

    public void LoadSettingsTime()
    {
        StartCoroutine(LoadSettings());
    }

    /// <summary>
    /// Waits 0.1 s before touching the controls. A key is applied only if it was saved, so a fresh
    /// install keeps the inspector defaults. The handler calls afterwards apply the values and save
    /// them back.
    /// </summary>
    public IEnumerator LoadSettings()
    {
        yield return new WaitForSeconds(0.1f);

        if (ObscuredPrefs.HasKey("BloomEnabled"))
            bloomEffectsToggle.isOn = ObscuredPrefs.GetInt("BloomEnabled") == 1;

        if (ObscuredPrefs.HasKey("ColorEnabled"))
            colorEffectsToggle.isOn = ObscuredPrefs.GetInt("ColorEnabled") == 1;

        if (ObscuredPrefs.HasKey("HalfResEnabled"))
            halfScreenToggle.isOn = ObscuredPrefs.GetInt("HalfResEnabled") == 1;

        if (ObscuredPrefs.HasKey("FogEnabled"))
            fogToggle.isOn = ObscuredPrefs.GetInt("FogEnabled") == 1;

        if (ObscuredPrefs.HasKey("GrassEnabled"))
            grassToggle.isOn = ObscuredPrefs.GetInt("GrassEnabled") == 1;

        if (ObscuredPrefs.HasKey("QualityLevel"))
            qualityLevelSlider.value = ObscuredPrefs.GetInt("QualityLevel");

        if (ObscuredPrefs.HasKey("Sensitivity"))
            sensitivitySlider.value = ObscuredPrefs.GetFloat("Sensitivity");

        if (ObscuredPrefs.HasKey("DrawDistance"))
            drawDistanceSlider.value = ObscuredPrefs.GetFloat("DrawDistance");

        OnToggleBloomEffects();
        OnToggleColorEffects();
        SetScreenResolution();
        OnToggleGrass();
        OnChangeQualityLevel();
        OnChangeSensitivity();
        OnChangeDrawDistance();

        print("doingloadingstuff");
    }

    /// <summary>
    /// Clones the notification under the content container. It fades the background and its first
    /// child's label to transparent over destroyTime seconds, then removes the clone after the same
    /// delay. Example: ("Wood", 4, 3) shows "Wood X4" fading out over 3 s.
    /// </summary>
    public void ShowGatherUI(string itemName, int itemCount, float destroyTime)
    {
        RectTransform gatheringUIClone = Instantiate(gatheringUIPrefab, gatheringUIContent, true);

        // Instantiating with worldPositionStays true can change the local scale to keep the world
        // scale, so the scale is reset after parenting.
        gatheringUIClone.transform.localScale = Vector3.one;

        gatheringUIClone.GetComponent<Image>().CrossFadeAlpha(0f, destroyTime, false);

        Text itemNameText = gatheringUIClone.transform.GetChild(0).GetComponent<Text>();
        itemNameText.CrossFadeAlpha(0f, destroyTime, false);
        itemNameText.text = itemName + " X" + itemCount;

        StartCoroutine(DestroyGatherPrefab(gatheringUIClone, destroyTime));
    }

    private IEnumerator DestroyGatherPrefab(RectTransform gatheringUIClone, float destroyTime)
    {
        yield return new WaitForSeconds(destroyTime);
        Destroy(gatheringUIClone.gameObject);
    }

    public void UpdateHealth(float health)
    {
        // Health is on a 0–100 scale, so 75 gives a fill of 0.75. The value is also saved, and
        // ResetHealthAndHunger deletes both saved keys.
        healthImage.fillAmount = health / 100;
        ObscuredPrefs.SetFloat("Health", health);
    }

    public void UpdateHunger(float hunger)
    {
        hungerImage.fillAmount = hunger / 100;
        ObscuredPrefs.SetFloat("Hunger", hunger);
    }

    public void ResetHealthAndHunger()
    {
        if (ObscuredPrefs.HasKey("Health"))
            ObscuredPrefs.DeleteKey("Health");
        if (ObscuredPrefs.HasKey("Hunger"))
            ObscuredPrefs.DeleteKey("Hunger");
    }

    /// <summary>
    /// Closes an open inventory first, then swaps the HUD for the pause menu and sets isPaused.
    /// </summary>
    public void OnPauseClicked()
    {
        if (Inventory.Instance.IsOpen)
            Inventory.Instance.Hide();

        pauseButton.SetActive(false);
        quickAccess.SetActive(false);
        pauseMenu.SetActive(true);
        isPaused = true;

        // Time.timeScale is set to 1, so game time keeps advancing while this menu is open.
        Time.timeScale = 1f;

        print("Paused");
    }

    public void OnResumeClicked()
    {
        pauseButton.SetActive(true);
        quickAccess.SetActive(true);
        pauseMenu.SetActive(false);
        isPaused = false;

        Time.timeScale = 1f;
    }

    public void OnGraphicsClicked()
    {
        pauseMenu.SetActive(false);
        graphicsMenu.SetActive(true);
    }

    public void OnToggleBloomEffects()
    {
        CameraController cameraController = PlayerController.Instance.cameraController;

        // Both cameras must exist; otherwise nothing is applied and the saved value stays as it
        // was.
        if (cameraController.tpsCamera != null && cameraController.fpsCamera != null)
        {
            PlayerController.Instance.tpsCameraTransform.GetComponent<FxPro>().enabled = bloomEffectsToggle.isOn;
            PlayerController.Instance.fpsCameraTransform.GetComponent<FxPro>().enabled = bloomEffectsToggle.isOn;

            ObscuredPrefs.SetInt("BloomEnabled", bloomEffectsToggle.isOn ? 1 : 0);
        }
    }

    public void OnToggleColorEffects()
    {
        CameraController cameraController = PlayerController.Instance.cameraController;

        if (cameraController.tpsCamera != null && cameraController.fpsCamera != null)
        {
            PlayerController.Instance.tpsCameraTransform.GetComponent<AmplifyColorEffect>().enabled = colorEffectsToggle.isOn;
            PlayerController.Instance.fpsCameraTransform.GetComponent<AmplifyColorEffect>().enabled = colorEffectsToggle.isOn;

            ObscuredPrefs.SetInt("ColorEnabled", colorEffectsToggle.isOn ? 1 : 0);
        }
    }

    public void OnToggleHalfScreenResolution()
    {
        SetScreenResolution();
    }

    public void OnToggleGrass()
    {
        // Affects whichever terrain is currently active.
        Terrain.activeTerrain.drawTreesAndFoliage = grassToggle.isOn;

        ObscuredPrefs.SetInt("GrassEnabled", grassToggle.isOn ? 1 : 0);
    }

    public void OnChangeQualityLevel()
    {
        // The slider value is truncated to an index into the project's quality levels.
        QualitySettings.SetQualityLevel((int)qualityLevelSlider.value);

        ObscuredPrefs.SetInt("QualityLevel", (int)qualityLevelSlider.value);
    }

    public void OnChangeSensitivity()
    {
        // One slider drives both axes.
        PlayerController.Instance.cameraController.sensitivityX = sensitivitySlider.value;
        PlayerController.Instance.cameraController.sensitivityY = sensitivitySlider.value;

        ObscuredPrefs.SetFloat("Sensitivity", sensitivitySlider.value);
    }

    public void OnChangeDrawDistance()
    {
        CameraController cameraController = PlayerController.Instance.cameraController;

        if (cameraController.tpsCamera != null && cameraController.fpsCamera != null)
        {
            // Objects beyond this distance from either camera are not drawn.
            cameraController.tpsCamera.farClipPlane = drawDistanceSlider.value;
            cameraController.fpsCamera.farClipPlane = drawDistanceSlider.value;

            ObscuredPrefs.SetFloat("DrawDistance", drawDistanceSlider.value);
        }
    }

    public void OnGestureAction(Dropdown dropDown)
    {
        // Sends the selected dropdown index to every client; AllBuffered also replays it to
        // players who join later.
        PlayerController.Instance.photonView.RPC("Gesture", PhotonTargets.AllBuffered, dropDown.value);
    }

    public void OnGoBackClicked()
    {
        pauseMenu.SetActive(true);
        graphicsMenu.SetActive(false);
    }

    public void OnMainMenuClicked()
    {
        Inventory.Instance.SaveLocalInventoryItems();
        print("savinginv");

        StartCoroutine(Disconnect(10));
    }

    private void SetScreenResolution()
    {
        // Example: an original 1920x1080 with the toggle on gives (int)(1920*0.65)=1248 by
        // (int)(1080*0.65)=702, and with it off gives 1920x1080 again. The current full-screen
        // mode and refresh rate are kept.
        int orgWidth = ObscuredPrefs.GetInt("OriginalWidth");
        int orgHeight = ObscuredPrefs.GetInt("OriginalHeight");

        int halfWidth = halfScreenToggle.isOn ? (int)(orgWidth * 0.65f) : orgWidth;
        int halfHeight = halfScreenToggle.isOn ? (int)(orgHeight * 0.65f) : orgHeight;

        Screen.SetResolution(halfWidth, halfHeight, Screen.fullScreen, Screen.currentResolution.refreshRate);

        ObscuredPrefs.SetInt("HalfResEnabled", halfScreenToggle.isOn ? 1 : 0);
    }

    /// <summary>
    /// Counts down once per second on interactiveText. WaitForSeconds uses scaled time, so the
    /// count advances only while Time.timeScale is above zero. The scale is set back to 1 before
    /// disconnecting.
    /// </summary>
    private IEnumerator Disconnect(int delayTime)
    {
        pauseMenu.SetActive(false);

        for (int i = delayTime; i > 0; --i)
        {
            interactiveText.text = i.ToString();
            yield return new WaitForSeconds(1f);
        }

        Time.timeScale = 1f;

        PhotonNetwork.Disconnect();
    }
}
