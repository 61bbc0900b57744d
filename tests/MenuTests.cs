/*
 * Drives the menu scene through Program.Run and checks the sprites, PlayerPrefs values and scene
 * changes that each button produces.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    public MenuTests() : base(0) { }

    static StartSceneScript Menu => Find<StartSceneScript>();

    [Fact]
    public void MenuOpensWithSavedSoundAndChosenBackground()
    {
        // With cleared PlayerPrefs, the menu stores sound 1 and checks the first background.
        Assert.Equal("b_sound", Menu.soundImage.sprite.name);
        Assert.Equal(1f, PlayerPrefs.GetFloat("Sound"));
        Assert.Equal(new[] { "ok_on", "ok_field", "ok_field" }, Menu.checkImages.Select(i => i.sprite.name));

        PlayerPrefs.SetFloat("Sound", 0);
        PlayerPrefs.SetInt("BCK", 2);
        // Reloading runs Start again, so the menu reads the values just written.
        Load(0);
        Assert.Equal("b_sound_off", Menu.soundImage.sprite.name);
        Assert.Equal(new[] { "ok_field", "ok_field", "ok_on" }, Menu.checkImages.Select(i => i.sprite.name));
    }

    [Fact]
    public void SettingsPanelOpens()
    {
        Assert.False(Menu.settingsPanel.activeSelf);
        Program.Run("click ShowSettingsPanel");
        Assert.True(Menu.settingsPanel.activeSelf);
    }

    [Fact]
    public void SoundToggleFlipsSettingAndButton()
    {
        Program.Run("click ChangeSoundState");
        Assert.Equal((0f, "b_sound_off"), (PlayerPrefs.GetFloat("Sound"), Menu.soundImage.sprite.name));
        Program.Run("click ChangeSoundState");
        Assert.Equal((1f, "b_sound"), (PlayerPrefs.GetFloat("Sound"), Menu.soundImage.sprite.name));
    }

    [Fact]
    public void ChoosingBackgroundMovesCheck()
    {
        Program.Run("click ChooseBack 1");
        Assert.Equal(1, PlayerPrefs.GetInt("BCK"));
        Assert.Equal(new[] { "ok_field", "ok_on", "ok_field" }, Menu.checkImages.Select(i => i.sprite.name));
    }

    [Fact]
    public void PlayLoadsPlayScene()
    {
        Program.Run("click Play");
        // Loading the play scene clears the object list, so no part of the menu can be found.
        Assert.Null(Menu);
        Assert.NotNull(Find<MainController>());
    }

    [Fact]
    public void ExitQuitsAndEndsTheInputs()
    {
        // Main stops once Exit records the quit, so `click Play` is never read and the menu stays
        // loaded.
        Console.SetIn(new StringReader("click Exit\nclick Play\n"));
        Program.Main();
        Assert.True(Application.QuitCalled);
        Assert.NotNull(Menu);
    }

    [Fact]
    public void StoreButtonOpensDeveloperPage()
    {
        Program.Run("click ToGP");
        Assert.StartsWith("https://play.google.com/store/apps/developer?id=", Application.OpenedURL);
    }
}
