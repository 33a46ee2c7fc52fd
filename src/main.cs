using UnityEngine;
using Gokit;

/// <summary>
/// Starts the game: keeps the scene, audio and ads objects across scenes, registers the scenes
/// that have code here and goes to the intro.
/// </summary>
public class main : MonoBehaviour
{
    public static bool UsingDevMode = false;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        JsonTable_SavePath<SaveSlotTable>.Load();

        GoScene scene = gameObject.AddComponent<GoScene>();
        gameObject.AddComponent<iAudio>();
        gameObject.AddComponent<EasyADS>();

        scene.Register(SceneList.intro, BuildIntro);
        // The lobby that would list machines is not part of this code: menu leads to the one machine.
        scene.Register(SceneList.menu, SlotScene.Build);
        scene.gotoScene(SceneList.intro);
    }

    static void BuildIntro()
    {
        new GameObject("Intro").AddComponent<UI_Intro>();
    }
}
