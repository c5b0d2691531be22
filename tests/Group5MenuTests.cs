/*
 * Checks the intro, title menu and office scripts: stored preferences, scene loads by build index,
 * which level buttons and backpacks show, the settings panel, sound, and the office states. Menu
 * builds a MenuScript the way the title scene holds it, and any test can adjust it through a
 * callback that runs last. LoadAndWait advances up to ten frames until a scene with build index 2
 * or higher is active. That lets level-loading tests read curLevel and the active scene
 * afterwards.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Group 5: intro (5.9), title menu (5.10-5.12), office (5.13).
public class Group5MenuTests
{
    // The title menu as scene 1 holds it: locked level buttons inactive, the backpacks hidden.
    static MenuScript Menu(Action<MenuScript> more = null)
    {
        return Kit.Make<MenuScript>(m =>
        {
            m.gameObject.AddComponent<Animator>();
            // All 95 level buttons and all 7 backpacks start inactive. The slider listener calls
            // SetVol so that slider changes reach the menu.
            m.levelsBTNS = Kit.Objs(95, false);
            m.lvlBackPack = Kit.Objs(7, false);
            m.spsLevels = new Sprite[95];
            m.sliVol.onValueChanged.AddListener(v => m.SetVol());
            more?.Invoke(m);
        });
    }

    /// <summary>
    /// Positive numbers are level buttons. Negative numbers are menu actions, for example -4 to
    /// continue and -6 for settings.
    /// </summary>
    static Button_Title Button(MenuScript m, int num) => Kit.Make<Button_Title>(b => { b.num = num; b.scrMenu = m; });

    static void LoadAndWait()
    {
        // The loop stops at build index 2 or higher, so the intro test, which ends on index 1,
        // checks the scene itself instead.
        for (int i = 0; i < 10 && SceneManager.GetActiveScene().buildIndex < 2; i++) Host.Frame();
    }

    // 5.9
    [Fact]
    public void IntroAppliesStoredFullscreenAndLoadsMenuAfterFiveSeconds()
    {
        Host.Reset();
        // A stored 0 means windowed, and the first frame applies it.
        PlayerPrefs.SetInt("FullscreenPreference", 0);
        Kit.Make<LogosEnter>();
        Host.Frame();
        Assert.False(Screen.fullScreen);
        // At 4.9 seconds scene 0 is still active, and by 5.1 seconds scene 1 has loaded.
        Host.Run(4.9f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Host.Run(0.2f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void IntroIsFullscreenWhenNothingIsStored()
    {
        Host.Reset();
        Kit.Make<LogosEnter>();
        // With nothing stored the intro is fullscreen right after it is made, before any frame.
        Assert.True(Screen.fullScreen);
    }

    // 5.10
    [Fact]
    public void LevelButtonWritesCurLevelAndLoadsItsScene()
    {
        Host.Reset();
        PlayerPrefs.SetInt("saves", 30);
        var m = Menu();
        var b = Button(m, 30);
        // SetCanPush(1) enables input. After the action, canPush is false again.
        m.SetCanPush(1);
        b.OnMouseEnter();
        Host.Hold("Action");
        Host.Frame();
        Assert.Equal(30, m.animNum);
        Assert.True(m.GetComponent<Animator>().GetBool("start"));
        Assert.False(m.canPush);
        // Level 30 shows backpack 2.
        Assert.True(m.lvlBackPack[2].activeSelf);
        // With a save of 30, buttons 0 to 30 are active except button 1, which stays off.
        for (int i = 0; i < 95; i++) Assert.Equal(i <= 30 && i != 1, m.levelsBTNS[i].activeSelf);
        m.LoadingLevel();
        LoadAndWait();
        // Level 30 loads build index 5 and writes curLevel 3.
        Assert.Equal(3, PlayerPrefs.GetInt("curLevel"));
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Each row gives the button number, the expected scene index, the curLevel written and the
    /// backpack shown. Button 13 loads scene 2 with curLevel 13 and backpack 0, while button 14
    /// loads scene 3 with curLevel 0 and backpack 1, so a range boundary lies between them.
    /// </summary>
    [Theory]
    [InlineData(13, 2, 13, 0)]
    [InlineData(14, 3, 0, 1)]
    [InlineData(45, 6, 0, 3)]
    [InlineData(75, 7, 9, 4)]
    [InlineData(92, 8, 16, 5)]
    [InlineData(93, 9, 0, 6)]
    [InlineData(94, 10, 0, 6)]
    public void EachButtonRangeLoadsItsSceneAndBackpack(int num, int scene, int cur, int pack)
    {
        Host.Reset();
        var m = Menu();
        m.ButPushing(num);
        // Exactly one backpack is active, the one for the button's range.
        for (int i = 0; i < 7; i++) Assert.Equal(i == pack, m.lvlBackPack[i].activeSelf);
        m.LoadingLevel();
        LoadAndWait();
        Assert.Equal(cur, PlayerPrefs.GetInt("curLevel"));
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Without demo, continue uses the save of 30 and matches button 30: scene 5, curLevel 3. With
    /// demo the level is 17, which loads scene 3 with curLevel 3.
    /// </summary>
    [Theory]
    [InlineData(false, 30, 5, 3)]
    [InlineData(true, 17, 3, 3)]
    public void ContinueStartsTheSavedLevelOrTheDemoLevel(bool demo, int level, int scene, int cur)
    {
        Host.Reset();
        PlayerPrefs.SetInt("saves", 30);
        var m = Menu(x => x.demo = demo);
        m.ButPushing(-4);
        Assert.Equal(level, m.animNum);
        Assert.True(m.GetComponent<Animator>().GetBool("start"));
        m.LoadingLevel();
        LoadAndWait();
        Assert.Equal(cur, PlayerPrefs.GetInt("curLevel"));
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void NoSaveLeavesButtonsAsPlacedAndInputWaitsForTheToys()
    {
        Host.Reset();
        // With no save, button 5, placed active by the callback, stays active and button 2 stays
        // off.
        var m = Menu(x => x.levelsBTNS[5].SetActive(true));
        var b = Button(m, 5);
        Assert.True(m.levelsBTNS[5].activeSelf);
        Assert.False(m.levelsBTNS[2].activeSelf);
        b.OnMouseEnter();
        Host.Hold("Action");
        Host.Frame();
        // An action on the first frame does not start a level. After 3.5 seconds go is set and the
        // shelk sound has played.
        Assert.False(m.GetComponent<Animator>().GetBool("start"));
        Host.Run(3.5f);
        Assert.True(m.GetComponent<Animator>().GetBool("go"));
        Assert.Contains(m.sndShelk, m.sor.OneShots);
    }

    // 5.11
    [Fact]
    public void SetResolutionAppliesReversedIndexAndVolumeButtonRestores()
    {
        Host.Reset();
        var m = Menu();
        // Index 0 maps to the last entry of Screen.resolutions, so the dropdown lists the
        // resolutions in reverse.
        m.SetResolution(0);
        var last = Screen.resolutions[Screen.resolutions.Length - 1];
        Assert.Equal((last.width, last.height), (Screen.width, Screen.height));
        // The first press mutes and stores nosound 1, and the second press brings the volume back
        // above 0.
        m.PushVolBut();
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("nosound"));
        m.PushVolBut();
        Assert.True(AudioListener.volume > 0f);
    }

    // Gap: on a first start the dropdown shows, saves and applies the same mode; the next start reads it back.
    [Fact]
    public void FirstStartShowsSavesAndAppliesTheCurrentResolution()
    {
        Host.Reset();
        Screen.SetResolution(1600, 900, true);
        var m = Menu();
        Assert.StartsWith("1600x900", m.resolutionDropdown.options[m.resolutionDropdown.value].text);
        Assert.Equal((1600, 900), (Screen.width, Screen.height));
        // The screen changes to 1280x720, but a second menu reads back the saved 1600x900 and
        // applies it again.
        Screen.SetResolution(1280, 720, true);
        var m2 = Menu();
        Assert.StartsWith("1600x900", m2.resolutionDropdown.options[m2.resolutionDropdown.value].text);
        Assert.Equal((1600, 900), (Screen.width, Screen.height));
    }

    [Fact]
    public void SettingsButtonOpensAndClosesOnlyFromItsOwnState()
    {
        Host.Reset();
        var m = Menu(x => x.scrButSets = Button(x, -6));
        // In state 0 the settings button opens the panel. In state 1 the same press leaves it
        // open, and back in state 0 it closes it.
        m.ButPushing(-6);
        Assert.True(m.panelSettings.activeSelf);
        m.SetSettingsState(1);
        m.ButPushing(-6);
        Assert.True(m.panelSettings.activeSelf);
        m.toggleFullscreen.isOn = false;
        // With the toggle off, SetFullscreen stores 0.
        m.SetFullscreen();
        Assert.Equal(0, PlayerPrefs.GetInt("FullscreenPreference"));
        m.SetSettingsState(0);
        m.ButPushing(-6);
        Assert.False(m.panelSettings.activeSelf);
    }

    // 5.12
    [Fact]
    public void SoundLeftPlaysExplosionAndShakesTheCamera()
    {
        Host.Reset();
        var m = Menu();
        Vector3 rest = m.tr.localPosition;
        // SoundLeft(1) plays the explosion on the left sources, and by the next frame tr has moved
        // from its rest position.
        m.SoundLeft(1);
        Assert.Contains(m.sndExpl, m.sorsLeft.OneShots);
        Host.Frame();
        Assert.NotEqual(rest, m.tr.localPosition);
        Assert.Empty(Host.Errors);
    }

    // 5.13
    [Fact]
    public void OfficeFirstEntryStartsWorkAndBossOrderSetsState2()
    {
        Host.Reset();
        // The office gets four inactive arm objects and a trigger collider for the player.
        var o = Kit.Make<MainOffice>(x => { x.arms_pc1 = Kit.Objs(4, false); x.gameObject.AddComponent<BoxCollider2D>().isTrigger = true; });
        var player = Kit.Body("Player");
        Host.Touch(o.GetComponent<BoxCollider2D>(), player);
        Host.Frame();
        // The first entry sets state 1 and turns gudok on.
        Assert.Equal(1, o.state);
        Assert.True(o.gudok.activeSelf);
        // The sound is stopped by hand, so a second entry that restarted it would be caught.
        o.sorCommon.Stop();
        Host.Part(o.GetComponent<BoxCollider2D>(), player);
        Host.Frame();
        Host.Touch(o.GetComponent<BoxCollider2D>(), player);
        Host.Frame();
        Assert.False(o.sorCommon.isPlaying);
        // Going through state 0 and then to 2 sets state 2, shows bsod_PC3, puts head 5 at sorting
        // order 24 and sets sttint to 2.
        o.SetState(0);
        o.SetState(2);
        Assert.Equal(2, o.state);
        Assert.True(o.bsod_PC3.activeSelf);
        Assert.Equal(24, o.sprHead5.sortingOrder);
        Assert.Equal(2, o.anim.GetInteger("sttint"));
    }
}
