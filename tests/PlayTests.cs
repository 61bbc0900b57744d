/*
 * Drives the play scene through Program.Run and direct frames, checking fish start times,
 * movement, sprite animation, scoring, type changes at the border, lockers, background choice and
 * the rewarded-ad unlocks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : SceneTest
{
    public PlayTests() : base(1) { }

    static MainController Main => Find<MainController>();
    static FIshCenterScript Center(int n) => Main.fishCenters[n];
    static float[] Speeds => Main.fishCenters.Select(c => c.GetComponent<AirplaneScript>().Speed).ToArray();
    static string Sprite(int n) => Center(n).fish.GetComponent<SpriteRenderer>().sprite.name;
    static bool[] Shown(List<UnityEngine.UI.Image> lockers) => lockers.Select(l => l.gameObject.activeSelf).ToArray();

    [Fact]
    public void GameStartsFishOneSecondApartOnTheChosenBackground()
    {
        Assert.Equal(0, PlayerPrefs.GetInt("BCK"));
        Assert.True(PlayerPrefs.HasKey("BCK"));
        Assert.Equal("background_0", Main.background.sprite.name);
        Assert.Equal("0", Main.scoresText.text);
        // From cleared PlayerPrefs, the first two fish lockers and the first background locker are
        // hidden, and the rest are shown.
        Assert.Equal(new[] { false, false, true, true, true, true, true, true, true, true }, Shown(Main.fishSettingLockers));
        Assert.Equal(new[] { false, true, true }, Shown(Main.backgroundLockers));

        PlayerPrefs.SetInt("BCK", 2);
        Load(1);
        Assert.Equal("background_2", Main.background.sprite.name);
        // With the frame Load ran, this makes 50 frames, one second at 0.02 s each, and only the
        // first fish moves; one more frame starts the second.
        Program.Run("wait 48");
        Assert.Equal(new[] { 0.06f, 0f, 0f }, Speeds);
        Player.RunFrame();
        Assert.Equal(new[] { 0.06f, 0.06f, 0f }, Speeds);
    }

    [Fact]
    public void FishSwimsAndAnimates()
    {
        var center = Center(0).transform.localPosition.x;
        var fish = Center(0).fish.transform.localPosition.y;
        var sprites = Enumerable.Range(0, 16).Select(_ => { Player.RunFrame(); return Sprite(0); }).ToList();
        // Over 16 frames the center moves 0.06 a frame along x, while the fish's own y moves 0.01
        // to 0.02 a frame, matching the range PlayScene sets.
        Assert.Equal(center + 16 * 0.06f, Center(0).transform.localPosition.x, 3);
        Assert.InRange(Center(0).fish.transform.localPosition.y - fish, 16 * 0.01f, 16 * 0.02f);

        var changes = Enumerable.Range(1, 15).Where(i => sprites[i] != sprites[i - 1]).ToList();
        // The sprite changes every eight frames, and all the names share everything but their last
        // two characters, like fish_6_a and fish_6_b.
        Assert.Equal(8, changes[1] - changes[0]);
        Assert.Single(sprites.Select(s => s.Substring(0, s.Length - 2)).Distinct());
        Assert.StartsWith("fish_1_", sprites[0]);
    }

    [Fact]
    public void TapScoresAndSpeedsUpTheFishWithASound()
    {
        PlayerPrefs.SetFloat("Sound", 0);
        Load(1);
        Program.Run("tap 1");
        Program.Run("tap 0");
        var sound = Center(0).GetComponent<AudioSource>();
        Assert.Equal("1", Main.scoresText.text);
        Assert.Equal(0.09f, Speeds[0]);
        Assert.True(sound.isPlaying);
        // Sound 0 mutes the source, but it still plays. Of the two taps the score counts one, and
        // fish 0 ends at 0.09.
        Assert.Equal(0f, sound.volume);
        Assert.Equal(0, Printed("Error"));
    }

    [Fact]
    public void BorderTurnsTheFishIntoAnUnlockedTypeAndSlowsIt()
    {
        Program.Run("tap 0");
        Program.Run("border 0");
        Program.Run("border 2");
        // A tap raises fish 0's speed and the border brings it back to 0.06, while a border hit
        // leaves fish 2 at 0.
        Assert.Equal(new[] { 0.06f, 0f, 0f }, Speeds);

        PlayerPrefs.SetInt("fish_7", 1);
        // Writing fish_7 unlocks type 7, so sixty border hits should draw types only from 1, 2 and
        // 7; the type is the second part of the sprite name.
        var types = Enumerable.Range(0, 60).Select(_ => { Program.Run("border 0"); return Sprite(0).Split('_')[1]; });
        Assert.Equal(new[] { "1", "2", "7" }, types.Distinct().Order());
    }

    [Fact]
    public void UnlockFishShowsTheAdAndUnlocksOnce()
    {
        Program.Run("click UnlockFish 5");
        Assert.True(PlayerPrefs.HasKey("fish_5"));
        Assert.False(Main.fishSettingLockers[4].gameObject.activeSelf);
        Program.Run("click UnlockFish 5");
        Program.Run("click UnlockFish 1");
        // Repeating an unlock, or unlocking fish 1, which starts unlocked, shows no further ad.
        Assert.Equal(1, Printed("Unity Ads shows rewardedVideo"));
    }

    [Fact]
    public void ChooseBackUnlocksALockedBackgroundThroughTheAd()
    {
        Program.Run("click ChooseBack 1");
        Assert.Equal(1, Printed("Unity Ads shows rewardedVideo"));
        Assert.False(Main.backgroundLockers[1].gameObject.activeSelf);
        Assert.Equal((1, "background_1"), (PlayerPrefs.GetInt("BCK"), Main.background.sprite.name));

        // Background 0 is already unlocked, so choosing it shows no ad.
        Program.Run("click ChooseBack 0");
        Assert.Equal(1, Printed("Unity Ads shows rewardedVideo"));
        Assert.Equal("background_0", Main.background.sprite.name);
    }

    [Fact]
    public void ToMainMenuLoadsTheMenu()
    {
        Program.Run("click ToMainMenu");
        Assert.Null(Main);
        Assert.NotNull(Find<StartSceneScript>());
    }

    [Fact]
    public void FishTypeTakesAVariantFromOneToCountLessOneOrTheTypeFolder()
    {
        var fish = Center(0).fish;
        // Over a hundred tries, type 10 draws a variant from 1 to 4, while type 6 takes its two
        // sprites with no variant.
        var variants = Enumerable.Range(0, 100).Select(_ => { fish.SetFishType(10); return fish.fishSprites[0].name; });
        Assert.Equal(new[] { "fish_10_1_a", "fish_10_2_a", "fish_10_3_a", "fish_10_4_a" }, variants.Distinct().Order());
        fish.SetFishType(6);
        Assert.Equal(new[] { "fish_6_a", "fish_6_b" }, fish.fishSprites.Select(s => s.name));
    }
}
