// The start: plays the host's part and no more. It builds the intro scene, runs frames until
// scene 1 (the title menu) loads and builds it, pushes a level button, builds the level scene
// when it loads, walks the hero and prints what happens.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Index into menu.scr_buttons, which BuildMenu fills with five buttons 0 to 4 whose num equals
    /// their index, so this is the button with num 3.
    /// </summary>
    const int LevelButton = 3;
    static Hero hero;

    public static void Main()
    {
        // Reset also clears Host.Scenes, so the scene builders have to be registered after it.
        Host.Reset();
        Host.Scenes[1] = BuildMenu;
        foreach (int scene in new[] { 2, 3, 5, 6, 7, 8, 9, 10 }) Host.Scenes[scene] = BuildLevel;

        Console.WriteLine("Intro: scene " + SceneManager.GetActiveScene().buildIndex + ", fullscreen " + Screen.fullScreen);
        // Scene 0 is active from the start without a load, so no builder runs for it and its
        // script is made here directly.
        Kit.Make<LogosEnter>();
        Console.WriteLine("Intro: fullscreen " + Screen.fullScreen + " after the stored preference (none: fullscreen)");
        while (SceneManager.GetActiveScene().buildIndex == 0) Host.Frame();
        Console.WriteLine("Intro: scene 1 loaded at " + Time.time.ToString("0.00") + " s");

        MenuScript menu = UnityEngine.Object.FindObjectOfType<MenuScript>();
        // The menu's intro animation ends with the event that lets buttons be pushed.
        menu.SetCanPush(1);
        Button_Title button = menu.scr_buttons[LevelButton];
        button.OnMouseEnter();
        Console.WriteLine("Menu: pointer on level button " + button.num);
        // Hold only queues the press, the next Frame turns it into a down that is held for that
        // frame, and Let queues the release for the frame after, so the button is down for exactly
        // one frame.
        Host.Hold("Action");
        Host.Frame();
        Host.Let("Action");
        Console.WriteLine("Menu: pushed, start animation " + (menu.GetComponent<Animator>().GetBool("start") ? "playing" : "not playing"));
        // The start animation ends with the event that loads the level.
        menu.LoadingLevel();
        while (SceneManager.GetActiveScene().buildIndex == 1) Host.Frame();
        Console.WriteLine("Menu: curLevel " + PlayerPrefs.GetInt("curLevel") + ", scene " + SceneManager.GetActiveScene().buildIndex + " loaded");

        // The loop above ended on the frame that built the level, so no level script has had Start
        // yet; Host sends Start only from RunStarts in a later frame.
        MainScriptUI ui = MainScriptUI.mainInst;
        Console.WriteLine("Level: stage " + ui.stage + ", hero at " + hero.transform.position + ", start point at " + ui.startPoints[ui.stage].transform.position);
        for (int i = 0; i < ui.levelStages.Length; i++) Console.WriteLine("Level: stage " + i + (ui.levelStages[i].activeSelf ? " active" : " inactive"));
        Host.Axis("Horizontal", 1f);
        for (int i = 1; i <= 5; i++)
        {
            // With the fixedDeltaTime 0.02 set by Reset, each Run(0.2f) is 10 frames: at timeScale
            // 1 Time.time grows 0.02 a frame, and at timeScale 0 it runs ceil(0.2 / 0.02 - 0.0001)
            // = 10 frames.
            Host.Run(0.2f);
            Console.WriteLine("Level: Horizontal held " + (0.2f * i).ToString("0.0") + " s, hero at " + hero.transform.position);
        }
        Host.Axis("Horizontal", 0f);
        Console.WriteLine(Host.Errors.Count == 0 ? "No script errors." : Host.Errors.Count + " script errors.");
    }

    static void BuildMenu()
    {
        var buttons = new Button_Title[5];
        GameObject[] levelButtons = new GameObject[14];
        Kit.Make<MenuScript>(m =>
        {
            m.gameObject.AddComponent<Animator>();
            m.spsLevels = new Sprite[levelButtons.Length];
            for (int i = 0; i < levelButtons.Length; i++)
            {
                m.spsLevels[i] = new Sprite();
                levelButtons[i] = new GameObject("level" + i);
            }
            m.levelsBTNS = levelButtons;
            m.lvlBackPack = new[] { new GameObject("backpack0") };
            m.options = new System.Collections.Generic.List<string>();
            for (int i = 0; i < buttons.Length; i++)
            {
                // Copied per pass so each lambda keeps its own index; capturing i would give every
                // lambda i's value when it runs, which is 5 once the loop has ended.
                int num = i;
                buttons[i] = Kit.Make<Button_Title>(b => { b.num = num; b.scrMenu = m; }, "button" + i);
            }
            m.scr_buttons = buttons;
        }, "Menu");
    }

    static void BuildLevel()
    {
        Kit.Floor();
        var stages = new GameObject[5];
        var starts = new GameObject[5];
        for (int i = 0; i < stages.Length; i++)
        {
            stages[i] = new GameObject("stage" + i);
            starts[i] = new GameObject("start" + i);
            // Start points lie 60 units apart on x, so start point 2 is at (120, 0, 0).
            starts[i].transform.position = new Vector3(60f * i, 0f, 0f);
        }
        Kit.Make<CovidMain>();
        hero = Kit.Hero();
        Kit.Make<MainScriptUI>(ui =>
        {
            ui.usesaves = true;
            ui.hero = hero.gameObject;
            ui.scrHero = hero;
            ui.levelStages = stages;
            ui.startPoints = starts;
        }, "MainScriptUI");
    }
}
