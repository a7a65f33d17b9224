using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Does Unity's part, since the scenes are not written: builds each scene's objects, wakes them,
/// then sends the commands read from standard input.
/// </summary>
public static class Host
{
    static List<GameObject> _built = new List<GameObject>();
    static GameObject _canvas;

    public static void Main()
    {
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line.Trim());
        }
    }

    /// <summary>
    /// Starts the game anew: the objects kept across scenes, then the "Menu" scene.
    /// </summary>
    public static void Boot()
    {
        GameObject.loaded.Clear();
        SceneManager.sceneLoaded -= BuildScene;
        SceneManager.sceneLoaded += BuildScene;
        Create<AdsManager>();
        Create<Purchaser>();
        Create<FacebookHandler>();
        Wake();
        SceneManager.LoadScene("Menu");
    }

    /// <summary>
    /// `Object.Handler`, `vehicle NAME` or `pref KEY`.
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Split(' ', 2);
        if (words[0] == "pref" && words.Length == 2)
        {
            Console.WriteLine(words[1] + " = " + PlayerPrefs.GetString(words[1], "(not saved)"));
        }
        else if (words[0] == "vehicle" && words.Length == 2)
        {
            // The vehicle selector's part: names the vehicle, then enables the panel again.
            GameObject panel = GameObject.Find("PurchaseChecr");
            if (panel == null)
            {
                Console.WriteLine("no vehicle panel in scene " + SceneManager.GetActiveScene().name);
                return;
            }
            PurchaseChecr.vname = words[1];
            panel.SetActive(false);
            panel.SetActive(true);
        }
        else if (line != string.Empty)
        {
            words = line.Split('.', 2);
            GameObject target = GameObject.Find(words[0]);
            if (target == null)
            {
                Console.WriteLine("no " + words[0] + " in scene " + SceneManager.GetActiveScene().name);
            }
            else if (words.Length < 2 || !target.SendMessage(words[1]))
            {
                Console.WriteLine("no handler " + line);
            }
        }
    }

    static void BuildScene(Scene scene)
    {
        _canvas = new GameObject("Canvas");
        if (scene.name == "Menu")
        {
            Create<DailyBonusManager>();
            Create<Menu>().dailyCoins = new int[] { 100, 200, 300, 400, 500, 600, 1000 };
        }
        else
        {
            Create<RVehicleStarter>();
            new GameObject("BGMusic");
            new GameObject("nxtbtn").transform.SetParent(Create<LevelComplete>().nxtbtns.transform);
            // Hidden until the vehicle selector enables it.
            Create<PurchaseChecr>().gameObject.activeSelf = false;
        }
        Wake();
    }

    /// <summary>
    /// A scene object holding the component, with an object for each public field of the
    /// inspector's types, hidden under the canvas until the scripts show them.
    /// </summary>
    static T Create<T>() where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        T component = (T)go.AddComponent(typeof(T));
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            if (field.FieldType == typeof(Sprite))
            {
                field.SetValue(component, new Sprite { name = field.Name });
            }
            else if (field.FieldType == typeof(GameObject) || field.FieldType == typeof(Text) || field.FieldType == typeof(Image) || field.FieldType == typeof(Button))
            {
                GameObject child = new GameObject(field.Name);
                child.activeSelf = false;
                child.transform.SetParent(_canvas.transform);
                field.SetValue(component, field.FieldType == typeof(GameObject) ? child : child.AddComponent(field.FieldType));
            }
        }
        _built.Add(go);
        return component;
    }

    /// <summary>
    /// Awake and OnEnable reach each active object in turn, then Start, as in Unity.
    /// </summary>
    static void Wake()
    {
        List<GameObject> objects = _built.FindAll(g => g.activeInHierarchy);
        _built.Clear();
        foreach (GameObject go in objects)
        {
            go.SendMessage("Awake");
            go.SendMessage("OnEnable");
        }
        foreach (GameObject go in objects)
        {
            go.SendMessage("Start");
        }
    }
}
