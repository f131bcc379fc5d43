// The start: does Unity's part for the select scene and no more.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    // Builds what the select scene holds, sets it on a new SelectManager and calls its Start.
    public static SelectManager Load()
    {
        SelectManager manager = new GameObject().AddComponent<SelectManager>();
        manager.canvasTitle = new GameObject();
        manager.canvasLevelSelect = new GameObject();
        manager.canvasStageSelect = new GameObject();
        manager.buttonLevelSelect = Objects<Image>(SelectManager.MAX_LEVEL);
        manager.buttonStageSelect = Objects<Image>(SelectManager.STAGE_PERPAGE);
        manager.textStageSelect = Objects<Text>(SelectManager.STAGE_PERPAGE);
        manager.textStageClear = Objects<Text>(SelectManager.STAGE_PERPAGE);
        manager.buttonEnable = new Sprite();
        manager.buttonDisable = new Sprite();
        manager.chooseable = new bool[SelectManager.STAGE_PERPAGE];
        typeof(SelectManager).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, null);
        return manager;
    }

    static GameObject[] Objects<T>(int count) where T : Component, new() =>
        Enumerable.Range(0, count).Select(i => { GameObject o = new GameObject(); o.AddComponent<T>(); return o; }).ToArray();

    // button is a method's name, or name:N for one that takes an int, as a Button's OnClick calls it.
    public static void Press(SelectManager manager, string button)
    {
        string[] parts = button.Split(':');
        typeof(SelectManager).GetMethod(parts[0]).Invoke(manager, parts.Length > 1 ? new object[] { int.Parse(parts[1]) } : null);
    }

    // on where the button's Image shows buttonEnable, else off.
    public static string On(SelectManager manager, GameObject button) =>
        button.GetComponent<Image>().sprite == manager.buttonEnable ? "on" : "off";

    static string Screen(SelectManager m) =>
        m.canvasTitle.activeSelf ? "[Title]"
        : m.canvasLevelSelect.activeSelf ? "[LevelSelect]" + string.Concat(m.buttonLevelSelect.Select((b, i) => $" {i + 1}:{On(m, b)}"))
        : $"[StageSelect] level {SelectManager.iLevel}, page {m.iPage}" + string.Concat(Enumerable.Range(0, SelectManager.STAGE_PERPAGE).Select(i =>
            $"\n  {m.textStageSelect[i].GetComponent<Text>().text} {On(m, m.buttonStageSelect[i])} {m.textStageClear[i].GetComponent<Text>().text}"));

    public static void Main(string[] args)
    {
        SelectManager manager = Load();
        Console.WriteLine(Screen(manager));
        foreach (string button in args)
        {
            Press(manager, button);
            // Once mainScene is loaded, the select scene is gone.
            if (SceneManager.loadedScene != null) return;
            Console.WriteLine(Screen(manager));
        }
    }
}
