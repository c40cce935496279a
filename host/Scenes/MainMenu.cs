// The MainMenu scene (build index 0): the menu items, the new-game question, the Controls panel,
// the white fade that loads the next scene and the mute buttons, wired as the scene's buttons are.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the menu's objects in an order its wiring needs: the canvas items, Controls panel,
    /// question and fade exist before MainMenuControls receives them, and the clicks are bound
    /// last, once every handler's component exists.
    /// </summary>
    static partial void MainMenu()
    {
        Build.Add<Camera>(Build.Go("Main Camera", new Vector3(0, 0, -10), null, null, "MainCamera"));
        var snaps = new AudioMixerSnapshot[14];
        for (int i = 0; i < snaps.Length; i++) snaps[i] = new AudioMixerSnapshot();
        Build.Add<SnapShotManager>(Build.Go("SnapShotManager"), "snapshots", snaps);

        // PlayerInfo here only holds the UI sounds: Back, Move, Pause, Select, Unpause.
        GameObject sounds = Build.Go("PlayerInfo");
        var src = new AudioSource[5];
        // The assignment in parentheses both stores each new AudioSource in src and sets its clip,
        // so src keeps the five sources in the order they are added.
        for (int i = 0; i < 5; i++) (src[i] = sounds.AddComponent<AudioSource>()).clip = Build.Clip(0.2f);
        Build.Add<PlayerInfo>(sounds, "AudioSources", src);

        Transform canvas = Build.Go("Canvas").transform;
        canvas.gameObject.AddComponent<Canvas>();
        Graphic backDrop = Build.Add<Image>(Build.Go("BackDrop", Vector3.zero, canvas));
        var selections = new Graphic[4];
        var selectionGOs = new GameObject[4];
        string[] names = { "Start", "Continue", "Controls", "Exit" };
        // Each highlight sits 100 left of its item and 40 lower per row, e.g. Exit (i 3) at (-100,
        // -120); only Start's highlight begins active, so the menu opens on Start.
        for (int i = 0; i < 4; i++)
        {
            selectionGOs[i] = Build.Go("Select " + names[i], new Vector3(-100, -40 * i), canvas);
            selections[i] = Build.Add<Image>(selectionGOs[i]);
            selectionGOs[i].SetActive(i == 0);
        }
        var items = new GameObject[4];
        var remainders = new Graphic[4];
        for (int i = 0; i < 4; i++)
        {
            // Items use the same 40-step rows as their highlights, so item i and highlight i share
            // a height; their Text components become MainMenuControls' remainders.
            items[i] = Build.Go(names[i], new Vector3(0, -40 * i), canvas);
            remainders[i] = Build.Add<Text>(items[i]);
        }
        Button start = Build.Add<Button>(items[0]);
        Button cont = Build.Add<Button>(items[1]);
        cont.interactable = false; // only CheckCanLoad makes it interactable
        // Start gets no MainMenuSelections, so its click goes only to BtnNewGame below; the other
        // three items each carry their row's selectedItems value.
        var selCont = Build.Add<MainMenuSelections>(items[1], "sItem", MainMenuControls.selectedItems.Continue);
        var selControls = Build.Add<MainMenuSelections>(items[2], "sItem", MainMenuControls.selectedItems.Controls);
        var selExit = Build.Add<MainMenuSelections>(items[3], "sItem", MainMenuControls.selectedItems.Exit);

        GameObject controls = Build.Go("Controls", Vector3.zero, canvas);
        Build.Add<Image>(controls);
        var back = Build.Add<MainMenuControlsBack>(controls);
        // The Controls panel, like the question below, starts hidden; MainMenuControls receives
        // both objects.
        controls.SetActive(false);

        Color qRed = new Color(0.8f, 0.1f, 0.1f, 1f), qFade = new Color(1f, 1f, 1f, 0.5f);
        GameObject question = Build.Go("NewGameQuestion", Vector3.zero, canvas);
        GameObject yesGo = Build.Go("Yes", new Vector3(-50, 0), question.transform);
        Text yes = Build.Add<Text>(yesGo);
        // Yes starts in the faded color and No in the red one, the same two colors
        // MainMenuControls receives as qFade and qRed, so No begins in the red color.
        yes.text = "Yes"; yes.color = qFade;
        var selYes = Build.Add<MainMenuSelections>(yesGo, "qItem", MainMenuControls.QuestionItems.Yes);
        Text no = Build.Add<Text>(Build.Go("No", new Vector3(50, 0), question.transform));
        no.text = "No"; no.color = qRed;
        question.SetActive(false);

        GameObject fade = Build.Go("FadeOut", Vector3.zero, canvas);
        Image white = Build.Add<Image>(fade);
        white.color = new Color(1f, 1f, 1f, 0f);
        // The white image starts at alpha 0 and its raycaster starts disabled, so the overlay
        // covering the canvas takes no pointer raycasts until it is enabled.
        Build.Add<GraphicRaycaster>(fade).enabled = false;
        var mmfo = Build.Add<mainMenuFadeOut>(fade, "img", white);

        var mmc = Build.Add<MainMenuControls>(Build.Go("MainMenuControls"), "selections", selections, "SelectionGOs", selectionGOs,
            "Controls", controls, "NewGameQuestion", question, "mmfo", mmfo, "btnContinue", cont,
            "FadedTextColor", qFade, "ActiveTextColor", Color.white, "qRed", qRed, "qFade", qFade,
            "BackDrop", backDrop, "remainders", remainders, "yes", yes, "no", no);

        // Mute and UnMute share one spot, (300, 200), and SoundMute is given both objects.
        GameObject mute = Build.Go("Mute", new Vector3(300, 200), canvas), unmute = Build.Go("UnMute", new Vector3(300, 200), canvas);
        Button muteBtn = Build.Add<Button>(mute), unmuteBtn = Build.Add<Button>(unmute);
        var sm = Build.Add<SoundMute>(Build.Go("SoundMute"), "MuteButton", mute, "UnMuteButton", unmute);

        // Each Game.Click ties a named click to a graphic and a handler; Continue runs both
        // BtnContinueGame and the item's UseOnClick, while No goes straight to InputQuestionB with
        // no MainMenuSelections.
        Game.Click("New Game", start, mmc.BtnNewGame);
        Game.Click("Continue", cont, () => { mmc.BtnContinueGame(); selCont.UseOnClick(); }); // the Button and the item both take the click
        Game.Click("Controls", selControls, selControls.UseOnClick);
        Game.Click("Exit", selExit, selExit.UseOnClick);
        Game.Click("Back", back, back.UseOnClick);
        Game.Click("Yes", selYes, selYes.UseOnClick);
        Game.Click("No", no, mmc.InputQuestionB);
        Game.Click("Mute", muteBtn, sm.Mute);
        Game.Click("Unmute", unmuteBtn, sm.UnMute);
    }
}
