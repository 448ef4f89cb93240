/*
 * Calls the GUIMaster component's handlers directly on a built scene and checks the engine state
 * they leave: bar fills and saved health and hunger, which panels are active, and graphics
 * settings applied to cameras, screen, terrain and quality and restored from prefs after a
 * rebuild. It also checks the player's gesture and the main-menu save, countdown and disconnect.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class GUIMasterTests : SceneTest
{
    /// <summary>
    /// Found anew on each use, so after a rebuild it is the new scene's GUIMaster.
    /// </summary>
    GUIMaster Gui => Find<GUIMaster>("GUIMaster");

    [Fact]
    public void HealthAndHungerFillTheirBarsAndAreSaved()
    {
        Gui.UpdateHealth(40f);
        Gui.UpdateHunger(75f);
        // Bars fill to value / 100, so 40 gives 0.4 and 75 gives 0.75.
        Assert.Equal((0.4f, 0.75f), (Gui.healthImage.fillAmount, Gui.hungerImage.fillAmount));
        Assert.Equal((40f, 75f), (ObscuredPrefs.GetFloat("Health"), ObscuredPrefs.GetFloat("Hunger")));
        Gui.ResetHealthAndHunger();
        Assert.False(ObscuredPrefs.HasKey("Health") || ObscuredPrefs.HasKey("Hunger"));
    }

    [Fact]
    public void PauseMenusShowAndHideTheirPanels()
    {
        // The inventory is opened first so the check below shows that pausing closes it.
        Inventory.Instance.inventoryWindow.SetActive(true);
        Gui.OnPauseClicked();
        Assert.False(Inventory.Instance.IsOpen || Gui.pauseButton.activeSelf || Gui.quickAccess.activeSelf);
        Assert.True(Gui.pauseMenu.activeSelf && GUIMaster.isPaused);
        Gui.OnGraphicsClicked();
        Assert.True(Gui.graphicsMenu.activeSelf && !Gui.pauseMenu.activeSelf);
        Gui.OnGoBackClicked();
        Assert.True(Gui.pauseMenu.activeSelf && !Gui.graphicsMenu.activeSelf);
        Gui.OnResumeClicked();
        Assert.True(Gui.pauseButton.activeSelf && Gui.quickAccess.activeSelf && !Gui.pauseMenu.activeSelf);
        Assert.False(GUIMaster.isPaused);
    }

    [Fact]
    public void GraphicsSettingsApply()
    {
        ChangeSettings();
        AssertApplied();
    }

    [Fact]
    public void SavedSettingsAreRestoredAfterStart()
    {
        ChangeSettings();
        Scene.Build();
        // Prefs outlive the rebuild; the wait lets anything the new scene's Start calls scheduled
        // within 0.1 s run before the checks.
        Engine.Wait(0.1f);
        AssertApplied();
    }

    void ChangeSettings()
    {
        Gui.bloomEffectsToggle.isOn = Gui.colorEffectsToggle.isOn = Gui.grassToggle.isOn = false;
        Gui.halfScreenToggle.isOn = true;
        Gui.qualityLevelSlider.value = 1;
        Gui.sensitivitySlider.value = 7;
        Gui.drawDistanceSlider.value = 300;
        Gui.OnToggleBloomEffects();
        Gui.OnToggleColorEffects();
        Gui.OnToggleHalfScreenResolution();
        Gui.OnToggleGrass();
        Gui.OnChangeQualityLevel();
        Gui.OnChangeSensitivity();
        Gui.OnChangeDrawDistance();
    }

    void AssertApplied()
    {
        foreach (Transform camera in new[] { PlayerController.Instance.tpsCameraTransform, PlayerController.Instance.fpsCameraTransform })
        {
            Assert.False(camera.GetComponent<FxPro>().enabled || camera.GetComponent<AmplifyColorEffect>().enabled);
            Assert.Equal(300f, camera.GetComponent<Camera>().farClipPlane);
        }
        // Reset sets 1920×1080; with half-screen on, each side is expected at 0.65 of that, giving
        // 1248×702.
        Assert.Equal((1248, 702), (Screen.width, Screen.height));
        Assert.False(Terrain.activeTerrain.drawTreesAndFoliage);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Equal(7f, PlayerController.Instance.cameraController.sensitivityY);
    }

    [Fact]
    public void GesturePlaysOnThePlayersAnimator()
    {
        Dropdown dropdown = Find<Dropdown>("GestureDropdown");
        // The dropdown's index 2 reaches the player's animator as Gesture 2.
        dropdown.value = 2;
        Gui.OnGestureAction(dropdown);
        Assert.Equal(2, PlayerController.Instance.animator.GetInteger("Gesture"));
    }

    [Fact]
    public void MainMenuSavesInventoryCountsDownAndDisconnects()
    {
        // Gathering the Rock with a Pickaxe is expected to leave Stone, id 2, with a stack of 2,
        // saved as "2:2".
        Find<GatheringItem>("Rock").Gather("Pickaxe");
        Gui.OnPauseClicked();
        Gui.OnMainMenuClicked();
        Assert.Equal("2:2", ObscuredPrefs.GetString("LocalInventoryItems"));
        Assert.False(Gui.pauseMenu.activeSelf);
        Assert.Equal("10", Gui.interactiveText.text);
        // The text starts at 10 and reads 1 after 9 s; the disconnect comes only when the clock
        // reaches 10 s.
        Engine.Wait(9f);
        Assert.Equal("1", Gui.interactiveText.text);
        Assert.True(PhotonNetwork.connected);
        Engine.Wait(1f);
        Assert.False(PhotonNetwork.connected);
    }
}
