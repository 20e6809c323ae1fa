// The start: builds the game's scene and wires it as Unity would load it, sends Awake and Start,
// then takes a player's typed commands, one frame each, and prints the screen shown after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Michsky.UI.Heat;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the behaviours and board columns that Command and Show reach directly. The quit flag turns
/// true when Application.quitting is raised, and that ends Main's loop.
/// </summary>
public class Scene
{
    public Manager manager;
    public CategoryManager categoryManager;
    public QuestionSetter questionSetter;
    public QuestionLooker questionLooker;
    public Scrolling scrolling;
    public Debuggerrrr debuggerrrr;
    /// <summary>
    /// Sized by Manager.CategorieCount. The constructor fills each slot with a column that has a
    /// header and Manager.QuestionCount tiles.
    /// </summary>
    public CategorieSetter[] columns = new CategorieSetter[Manager.CategorieCount];
    public bool quit;

    public static void Main()
    {
        Scene scene = new Scene();
        scene.Play();
        string line;
        // Reads one command per line until the game quits or input ends, when ReadLine gives null.
        while (!scene.quit && (line = Console.ReadLine()) != null)
        {
            scene.Command(line);
        }
    }

    public Scene()
    {
        // Host.roots is static, so objects from an earlier Scene would still be found by
        // FindObjectsOfType and would get every message again. Unloading first leaves only this
        // scene's objects.
        Host.Unload();
        Application.quitting += () => quit = true;
        // Each screen is a root object. Which of them is active decides what Show prints and which
        // commands Command lets through.
        GameObject preGame = new GameObject("PreGameScreen");
        GameObject edit = new GameObject("QuestionsEditScreen");
        GameObject board = new GameObject("MainGameScreen");
        GameObject view = new GameObject("QuestionViewScreen");
        GameObject done = new GameObject("DoneScreen");

        categoryManager = Add<CategoryManager>("CategoryManager", preGame);
        categoryManager.field = Add<TMP_InputField>("Field", preGame);
        categoryManager.warning = Add<QuestItem>("Warning", preGame);
        // A bare child with no component. Show and Row treat its children as the category rows, in
        // child order.
        categoryManager.PrefabParent = Child("List", preGame);
        // A prefab is not part of the scene: its row waits under an inactive holder.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        Cate row = Add<Cate>("Row", prefabs);
        // The row's ButtonManager sits on the same object as its Cate. Show prints each row
        // through this button's label.
        row.button = row.gameObject.AddComponent<ButtonManager>();
        categoryManager.CategoryPrefab = row.gameObject;
        scrolling = Add<Scrolling>("Scrolling", preGame);
        // Scrolling moves this list object. Show reports the list's localPosition.y when it is not
        // zero.
        scrolling.target = categoryManager.PrefabParent;
        scrolling.bar = Add<Scrollbar>("Scrollbar", preGame);

        questionSetter = Add<QuestionSetter>("QuestionSetter", edit);
        questionSetter.Questions = new TMP_InputField[Manager.QuestionCount];
        questionSetter.Points = new TMP_InputField[Manager.QuestionCount];
        // Question and points fields are paired by index. The commands "q n" and "p n" address
        // index n - 1.
        for (int i = 0; i < Manager.QuestionCount; i++)
        {
            questionSetter.Questions[i] = Add<TMP_InputField>("Question", edit);
            questionSetter.Points[i] = Add<TMP_InputField>("Points", edit);
        }
        questionSetter.Header = Add<TextMeshProUGUI>("Header", edit);

        questionLooker = Add<QuestionLooker>("QuestionLooker", view);
        questionLooker.CategorieName = Add<TextMeshProUGUI>("CategorieName", view);
        questionLooker.QuestionText = Add<TextMeshProUGUI>("QuestionText", view);
        questionLooker.PointsText = Add<TextMeshProUGUI>("PointsText", view);

        for (int c = 0; c < columns.Length; c++)
        {
            columns[c] = Add<CategorieSetter>("Column", board);
            columns[c].butt = Add<PanelButton>("Header", columns[c].gameObject);
            columns[c].myButtons = new QuestionButton[Manager.QuestionCount];
            for (int r = 0; r < Manager.QuestionCount; r++)
            {
                // Each tile object carries both a PanelButton and a QuestionButton. Press and Show
                // can then read the tile's lock state through GetComponent<PanelButton>.
                columns[c].myButtons[r] = Add<PanelButton>("Tile", columns[c].gameObject).gameObject.AddComponent<QuestionButton>();
            }
        }

        debuggerrrr = new GameObject("Debuggerrrr").AddComponent<Debuggerrrr>();
        // Last, so that its Start shows the pre-game screen after CategoryManager's Start has
        // opened the editor.
        manager = new GameObject("Manager").AddComponent<Manager>();
        // All four collections start empty. A caller such as the tests fills Categories before
        // Play.
        manager.Categories = new List<Categorie>();
        manager.UsedCategories = new List<Categorie>();
        manager.CatButtons = new CategorieSetter[0];
        manager.QuestionButtons = new QuestionButton[0];
        manager.PreGameScreen = preGame;
        manager.QuestionsEditScreen = edit;
        manager.MainGameScreen = board;
        manager.QuestionViewScreen = view;
        manager.DoneScreen = done;
    }

    private static GameObject Child(string name, GameObject parent)
    {
        // The GameObject constructor registers the new object as a root. Setting the parent then
        // moves it out of Host.roots and into the parent's children.
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    private static T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        return Child(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Awake goes to every behaviour before any gets Start. Both reach behaviours in hierarchy
    /// order, which follows the order the roots were created, then prints the first screen.
    /// </summary>
    public void Play()
    {
        Host.Send("Awake");
        Host.Send("Start");
        Show();
    }

    /// <summary>
    /// One player's action, then one frame.
    /// </summary>
    public void Command(string line)
    {
        // Splitting into at most three words keeps spaces inside the last part. For example, "q 1
        // Who is it?" gives words q, 1 and "Who is it?", rest "1 Who is it?" and last "Who is
        // it?". A blank line gives the single word "", which reaches Press's default case.
        line = line.Trim();
        string[] words = line.Split(' ', 3);
        string rest = words.Length > 1 ? line.Substring(words[0].Length + 1) : "";
        string last = words.Length > 2 ? words[2] : "";
        // The screens that hold the control; keys, Debug and Exit work on any.
        GameObject[] screens = words[0] switch
        {
            "add" or "edit" or "delete" or "clear" or "scroll" => new[] { manager.PreGameScreen },
            "q" or "p" or "save" or "close" => new[] { manager.QuestionsEditScreen },
            "board" => new[] { manager.PreGameScreen, manager.MainGameScreen },
            "pick" => new[] { manager.MainGameScreen },
            "back" => new[] { manager.QuestionViewScreen },
            "reset" => new[] { manager.MainGameScreen, manager.DoneScreen },
            _ => null
        };
        try
        {
            // Commands that map to no screens (keys, debug, exit and unknown words) skip this
            // check. The others run if at least one of their screens is active.
            if (screens != null && !screens.Any(screen => screen.activeSelf))
            {
                Console.WriteLine("Not on this screen: " + words[0]);
            }
            else
            {
                Press(words, rest, last);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
        // Update comes after the action, so key presses added by Press are seen in this frame.
        // Clearing them afterwards holds each key for exactly one Update.
        Host.Send("Update");
        Input.pressed.Clear();
        Show();
    }

    private void Press(string[] words, string rest, string last)
    {
        switch (words[0])
        {
            case "add":
                // Fills the input field and then calls the same method its button would.
                categoryManager.field.text = rest;
                categoryManager.AddCategory();
                break;
            case "edit":
                Row(words[1]).EditMe();
                break;
            case "delete":
                Row(words[1]).Die();
                break;
            case "clear":
                categoryManager.ClearCategorys();
                break;
            case "q":
                // The number is 1-based. Zero or a number above QuestionCount throws, and Command
                // logs the exception.
                questionSetter.Questions[int.Parse(words[1]) - 1].text = last;
                break;
            case "p":
                questionSetter.Points[int.Parse(words[1]) - 1].text = last;
                break;
            case "save":
                questionSetter.SaveCategorie();
                break;
            case "close":
                manager.EndEditQuestions();
                break;
            case "board":
                manager.NewBoard();
                break;
            // Only presses the keys. Whatever they trigger happens in the Update that Command
            // sends next.
            case "ctrl+r":
                Input.pressed.Add(KeyCode.LeftControl);
                Input.pressed.Add(KeyCode.R);
                break;
            case "pick":
                // Column and tile are both 1-based. For example, "pick 2 3" takes
                // columns[1].myButtons[2].
                QuestionButton tile = columns[int.Parse(words[1]) - 1].myButtons[int.Parse(last) - 1];
                // A locked tile is not pressed, just as a button that is not interactable would
                // ignore a click.
                if (tile.GetComponent<PanelButton>().interactable)
                {
                    tile.OnPress();
                }
                else
                {
                    Console.WriteLine("That tile is locked.");
                }
                break;
            case "back":
                manager.EndViewQuestions();
                break;
            case "reset":
                manager.Reset();
                break;
            case "scroll":
                // The invariant culture makes "0.25" parse the same whatever the machine's locale.
                scrolling.bar.value = float.Parse(words[1], CultureInfo.InvariantCulture);
                scrolling.Scroll();
                break;
            case "debug":
                debuggerrrr.DebugMessage();
                break;
            case "exit":
                manager.Exit();
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                break;
        }
    }

    private Cate Row(string number)
    {
        // The 1-based index runs in child order, which matches the numbering Show prints.
        return categoryManager.PrefabParent.transform.GetChild(int.Parse(number) - 1).GetComponent<Cate>();
    }

    /// <summary>
    /// Checks every screen in a fixed order. If more than one is active, each of them prints.
    /// </summary>
    public void Show()
    {
        if (manager.PreGameScreen.activeSelf)
        {
            Console.WriteLine("== Categories ==");
            Transform list = categoryManager.PrefabParent.transform;
            for (int i = 0; i < list.childCount; i++)
            {
                Console.WriteLine((i + 1) + ". " + list.GetChild(i).GetComponent<Cate>().button.label);
            }
            if (list.localPosition.y != 0)
            {
                // Prints the negated y. For example, a list at y = -250 reads "moved down 250".
                Console.WriteLine("(list moved down " + -list.localPosition.y + ")");
            }
        }
        if (manager.QuestionsEditScreen.activeSelf)
        {
            Console.WriteLine("== Editing " + questionSetter.Header.text + " ==");
            for (int i = 0; i < Manager.QuestionCount; i++)
            {
                Console.WriteLine((i + 1) + ". " + questionSetter.Questions[i].text + " | " + questionSetter.Points[i].text);
            }
        }
        if (manager.MainGameScreen.activeSelf)
        {
            Console.WriteLine("== Board: locked tiles in () ==");
            foreach (CategorieSetter column in columns)
            {
                string tiles = "";
                foreach (QuestionButton tile in column.myButtons)
                {
                    PanelButton button = tile.GetComponent<PanelButton>();
                    // Interactable tiles print their label; locked ones print it in parentheses,
                    // as in "A: 100 (200) 300".
                    tiles += button.interactable ? " " + button.label : " (" + button.label + ")";
                }
                Console.WriteLine(column.butt.label + ":" + tiles);
            }
        }
        if (manager.QuestionViewScreen.activeSelf)
        {
            Console.WriteLine("== " + questionLooker.CategorieName.text + " for " + questionLooker.PointsText.text + " ==");
            Console.WriteLine(questionLooker.QuestionText.text);
        }
        if (manager.DoneScreen.activeSelf)
        {
            Console.WriteLine("== Done: no categories left ==");
        }
    }
}
