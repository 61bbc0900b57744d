// The start: does the Unity player's part. It builds the two scenes, runs the frames, takes button
// presses and taps from standard input, one a line, and prints what is on screen after each.
using System;
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        // Setup must come first: LoadScene indexes Player.Scenes, where 0 builds the menu and 1
        // the play scene, and ad placements report ready only once Initialize has run.
        Setup();
        SceneManager.LoadScene(0);
        // This first frame runs Start on every behaviour the scene built, so the first print
        // already shows what those Start methods set.
        Player.RunFrame();
        PrintScreen();
        string line;
        // QuitCalled is tested before the next line is read, so after `click Exit` the loop ends
        // without reading further input.
        while (!Application.QuitCalled && (line = Console.ReadLine()) != null)
        {
            Run(line);
            PrintScreen();
        }
    }

    public static void Setup()
    {
        Player.Scenes = new Action[] { StartScene, PlayScene };
        Advertisement.Initialize("game");
    }

    /// <summary>
    /// Takes one input, `click METHOD [N]`, `tap N`, `border N` or `wait N` (N frames), then runs a frame.
    /// </summary>
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // TryParse leaves n at 0 when the last word is not a number, so `tap` alone means fish 0
        // and `wait` alone runs no extra frame.
        int.TryParse(words.LastOrDefault(), out int n);
        try
        {
            switch (words[0])
            {
                case "click":
                    // GetMethod without flags finds only public methods, and the first active
                    // behaviour that has one wins; with none, First throws and the input is
                    // reported below.
                    var script = Object.FindObjectsOfType<MonoBehaviour>().First(b => b.GetType().GetMethod(words[1]) != null);
                    // The number is passed only when a third word exists: `click ChooseBack 1`
                    // sends the boxed 1, and `click Play` sends null.
                    script.gameObject.SendMessage(words[1], words.Length > 2 ? n : null);
                    break;
                case "tap":
                    Fish(n).SendMessage("OnMouseDown", null);
                    break;
                case "border":
                    // The first active Collider2D is taken, and in the play scene only the Border
                    // object has one.
                    Fish(n).SendMessage("OnTriggerEnter2D", Object.FindObjectOfType<Collider2D>());
                    break;
                case "wait":
                    // Together with the frame at the end of Run, `wait N` advances N + 1 frames.
                    for (int i = 0; i < n; i++)
                    {
                        Player.RunFrame();
                    }
                    break;
                default:
                    throw new FormatException();
            }
        }
        catch (Exception)
        {
            // An exception thrown inside a script method is logged by Player.Call and never
            // reaches here. This catch handles an empty or unknown command, a missing method or a
            // fish index out of range.
            Console.WriteLine("Nothing here takes: " + line);
        }
        Player.RunFrame();
    }

    static GameObject Fish(int n) => Object.FindObjectOfType<MainController>().fishCenters[n].fish.gameObject;

    /// <summary>
    /// Objects are named by index from first, so ("FishLocker", 1, 10) gives FishLocker1 to
    /// FishLocker10.
    /// </summary>
    static List<Image> Images(string name, int first, int count) =>
        Enumerable.Range(first, count).Select(i => new GameObject(name + i).AddComponent<Image>()).ToList();

    static void StartScene()
    {
        var menu = new GameObject("Menu").AddComponent<StartSceneScript>();
        menu.settingsPanel = new GameObject("SettingsPanel");
        menu.settingsPanel.AddComponent<Image>();
        menu.settingsPanel.SetActive(false);
        menu.soundImage = new GameObject("SoundButton").AddComponent<Image>();
        menu.checkImages = Images("Check", 0, 3);
        new GameObject("Ads").AddComponent<ADSComponent1>().bannerPos = AdPosition.Bottom;
    }

    static void PlayScene()
    {
        var centers = new List<FIshCenterScript>();
        for (int i = 0; i < 3; i++)
        {
            var center = new GameObject("FishCenter" + i);
            var script = center.AddComponent<FIshCenterScript>();
            center.AddComponent<AudioSource>();
            center.AddComponent<AirplaneScript>();
            script.minFishSpeed = 0.01f;
            script.maxFishSpeed = 0.02f;
            var fish = new GameObject("Fish" + i);
            fish.AddComponent<SpriteRenderer>();
            script.fish = fish.AddComponent<Fish>();
            centers.Add(script);
        }
        var main = new GameObject("Main").AddComponent<MainController>();
        main.fishCenters = centers;
        main.fishSettingLockers = Images("FishLocker", 1, 10);
        main.backgroundLockers = Images("BackgroundLocker", 0, 3);
        main.uAds = new GameObject("UnityAds").AddComponent<UnityAdsScript>();
        // A background whose file is missing loads as null, and the list keeps its place, so index
        // i still matches background_i.
        main.backgroundImages = Enumerable.Range(0, 3).Select(i => Resources.Load<Sprite>("new_art/backgrounds/background_" + i)).ToList();
        main.background = new GameObject("Background").AddComponent<SpriteRenderer>();
        main.scoresText = new GameObject("Score").AddComponent<Text>();
        var border = new GameObject("Border");
        // The tag and the Collider2D make this the collider that the `border` command hands to a
        // fish.
        border.tag = "Border";
        border.AddComponent<Collider2D>();
        new GameObject("Ads").AddComponent<ADSComponent1>().bannerPos = AdPosition.Bottom;
    }

    /// <summary>Each active object's sprite or text, and each fish center's speed and position.</summary>
    static void PrintScreen()
    {
        Console.WriteLine($"-- scene {Player.Scene}, frame {Player.Frame}");
        foreach (var o in Player.Objects.Where(o => o.activeSelf))
        {
            var engine = o.GetComponent<AirplaneScript>();
            var text = o.GetComponent<Text>();
            var image = o.GetComponent<Image>();
            var renderer = o.GetComponent<SpriteRenderer>();
            // Each object gets one line, chosen in this order: an AirplaneScript shows speed and
            // position, else a Text shows its text, else an Image or SpriteRenderer shows its
            // sprite name, blank when the sprite is null. Other objects print nothing.
            if (engine != null)
            {
                Console.WriteLine($"{o.name}: speed {engine.Speed:0.00} at {o.transform.localPosition}");
            }
            else if (text != null)
            {
                Console.WriteLine($"{o.name}: {text.text}");
            }
            else if (image != null || renderer != null)
            {
                Console.WriteLine($"{o.name}: {(image != null ? image.sprite : renderer.sprite)?.name}");
            }
        }
    }
}
