// The scenes in build order, each with the builder that lays out its objects when the code loads it.
// Each part of a scene is built in its own file.
using UnityEngine;

public static partial class Scenes
{
    public const string DoorScene = "Shack";

    public static void Register()
    {
        Engine.RegisterScene("MainMenu", () => MainMenu());
        Engine.RegisterScene("introLevel", () => IntroLevel());
        Engine.RegisterScene("MainLevel", () => { LevelCore(true); Tablets(); Lifts(); Statues(); Decorations(); });
        Engine.RegisterScene("FinalLevel", () => FinalLevel());
        Engine.RegisterScene("Credits", () => Credits());
        Engine.RegisterScene(DoorScene, () => Shack());
    }

    static partial void MainMenu();
    static partial void IntroLevel();
    static partial void LevelCore(bool mainLevel);
    static partial void Tablets();
    static partial void Lifts();
    static partial void Statues();
    static partial void Decorations();
    static partial void FinalLevel();
    static partial void Credits();
    static partial void Shack();
}
