// Does the engine's part for GameController: builds the scene objects, calls Start, turns typed
// lines into button presses, runs frames and coroutines, and prints the screen after each line.
using System;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        GameController game = BuildScene();
        Start(game);
        Console.Write(Screen(game));
        string line;
        while (!Application.QuitCalled && (line = Console.ReadLine()) != null)
        {
            Execute(game, line);
            Console.Write(Screen(game));
        }
    }

    /// <summary>
    /// Fills every public field of a new GameController with a new object of its type. Each board
    /// cell's InputField sits in its R cell, which holds the cell's Image and Button, and has a
    /// child named "Highlight". The GPServices object is handed the GameController.
    /// </summary>
    public static GameController BuildScene()
    {
        GameController game = new GameObject("GameController").AddComponent<GameController>();
        foreach (FieldInfo field in typeof(GameController).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(game, new GameObject(field.Name));
            }
            else if (field.FieldType == typeof(Text))
            {
                field.SetValue(game, new GameObject(field.Name).AddComponent<Text>());
            }
            else if (field.FieldType == typeof(Image))
            {
                field.SetValue(game, new GameObject(field.Name).AddComponent<Image>());
            }
        }
        game.Buttons = new GameObject[0];
        game.BottomNumberButtons = Objects("BottomNumberButton", 9);
        game.BottomNumberButtonsX = Objects("BottomNumberButtonX", 9);
        game.SeePictureLines = Objects("SeePictureLine", 4);
        game.PictureCollectionLocks = Objects("PictureCollectionLock", 12);
        game.PictureCollectionPageImages = new Image[12];
        for (int i = 0; i < 12; i++)
        {
            game.PictureCollectionPageImages[i] = new GameObject("PictureCollectionPageImage" + i).AddComponent<Image>();
        }
        // Missing art: each picture is a blank sprite named by its number.
        game.Images = new Sprite[156];
        for (int i = 0; i < 156; i++)
        {
            game.Images[i] = new Sprite { name = i.ToString() };
        }
        for (int r = 1; r <= 9; r++)
        {
            GameObject[] cells = Objects("R" + r + "C", 9);
            InputField[] fields = new InputField[9];
            for (int c = 0; c < 9; c++)
            {
                cells[c].AddComponent<Image>();
                cells[c].AddComponent<Button>();
                fields[c] = new GameObject("Row" + r + "C" + c).AddComponent<InputField>();
                fields[c].transform.parent = cells[c].transform;
                fields[c].textComponent = new GameObject("Text").AddComponent<Text>();
                new GameObject("Highlight").transform.parent = fields[c].transform;
            }
            typeof(GameController).GetField("R" + r).SetValue(game, cells);
            typeof(GameController).GetField("HR" + r).SetValue(game, Objects("HR" + r + "C", 9));
            typeof(GameController).GetField("Row" + r).SetValue(game, fields);
        }
        GPServices.Instance = new GameObject("GPServices").AddComponent<GPServices>();
        GPServices.Instance.Game = game;
        return game;
    }

    private static GameObject[] Objects(string name, int count)
    {
        GameObject[] objects = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            objects[i] = new GameObject(name + i);
        }
        return objects;
    }

    /// <summary>
    /// Calls the private Start, as the engine does once.
    /// </summary>
    public static void Start(GameController game)
    {
        typeof(GameController).GetMethod("Start", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game, null);
    }

    /// <summary>
    /// One frame of 0.1 s in scaled time: Update, then the coroutines.
    /// </summary>
    public static void RunFrame(GameController game)
    {
        Time.deltaTime = 0.1f * Time.timeScale;
        game.Update();
        game.RunCoroutines();
        GPServices.Instance.RunCoroutines();
    }

    /// <summary>
    /// "NAME [ARG]" presses the button whose OnClick calls NAME with ARG; "wait S" runs S seconds of
    /// frames; "Escape" holds the Escape key. One frame follows each line.
    /// </summary>
    public static void Execute(GameController game, string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            // An empty line only runs the frame.
        }
        else if (words[0] == "wait")
        {
            for (int i = 0; i < Math.Round(double.Parse(words[1]) * 10); i++)
            {
                RunFrame(game);
            }
        }
        else if (words[0] == "Escape")
        {
            Input.HeldKeys.Add(KeyCode.Escape);
        }
        else
        {
            MethodInfo method = typeof(GameController).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (method == null)
            {
                Console.WriteLine("No button calls " + words[0]);
            }
            else if (method.GetParameters().Length == 0)
            {
                method.Invoke(game, null);
            }
            else if (method.GetParameters()[0].ParameterType == typeof(int))
            {
                method.Invoke(game, new object[] { int.Parse(words[1]) });
            }
            else
            {
                method.Invoke(game, new object[] { words[1] });
            }
        }
        RunFrame(game);
        Input.HeldKeys.Clear();
    }

    /// <summary>
    /// The shown parts of the scene as text. A board cell is marked with * when its Highlight child
    /// or its HR overlay is shown; the numbers in [ ] are the popup's button numbers.
    /// </summary>
    public static string Screen(GameController game)
    {
        StringBuilder screen = new StringBuilder();
        screen.AppendLine("Picture: " + (game.Background.sprite == null ? "none" : game.Background.sprite.name));
        InputField[][] rows = { game.Row1, game.Row2, game.Row3, game.Row4, game.Row5, game.Row6, game.Row7, game.Row8, game.Row9 };
        GameObject[][] overlays = { game.HR1, game.HR2, game.HR3, game.HR4, game.HR5, game.HR6, game.HR7, game.HR8, game.HR9 };
        for (int i = 0; i < 9 && game.R1[0].activeSelf; i++)
        {
            screen.Append('|');
            for (int j = 0; j < 9; j++)
            {
                bool marked = rows[i][j].transform.Find("Highlight").gameObject.activeSelf || overlays[i][j].activeSelf;
                screen.Append(' ').Append(rows[i][j].text == string.Empty ? "." : rows[i][j].text).Append(marked ? "*" : " ");
                if (j % 3 == 2)
                {
                    screen.Append('|');
                }
            }
            screen.AppendLine();
        }
        Show(screen, game.Timer.gameObject, game.Timer.text);
        Show(screen, game.MistakesRemainingText.gameObject, game.MistakesRemainingText.text);
        Show(screen, game.HelpHighlightsButtonObject, "[" + game.HelpHighlightsButtonText.text + "]");
        Show(screen, game.NumberSelect, "number picker");
        if (game.PopupWindow.activeSelf)
        {
            screen.AppendLine("Popup: " + game.PopupText.text.Replace("\n", " "));
            Show(screen, game.PopupButtonCenter, "[0 " + game.PopupButtonCenterText.text + "]");
            Show(screen, game.PopupButtonLeft, "[1 " + game.PopupButtonLeftText.text + "]");
            Show(screen, game.PopupButtonRight, "[2 " + game.PopupButtonRightText.text + "]");
            Show(screen, game.PopupDifficultyButtons, "[3 Easy] [4 Medium] [5 Hard]");
        }
        Show(screen, game.VictoryObject, "VICTORY!");
        Show(screen, game.StartGameButton, "[Start Game]");
        Show(screen, game.NoAdsButtons, "[Remove Ads]");
        if (game.PictureCollectionObject.activeSelf)
        {
            screen.Append("Picture collection, " + game.PictureCollectionPageText.text + ", locked slots:");
            for (int i = 0; i < 12; i++)
            {
                if (game.PictureCollectionLocks[i].activeSelf)
                {
                    screen.Append(" " + i);
                }
            }
            screen.AppendLine();
        }
        return screen.ToString();
    }

    private static void Show(StringBuilder screen, GameObject shown, string text)
    {
        if (shown.activeSelf)
        {
            screen.AppendLine(text.Replace("\n", " "));
        }
    }
}
