/*
 * xUnit tests that play the game through Scene as a player would, by feeding text commands and
 * comparing the printed screens and the manager's lists. xUnit makes a new GameTests per test, so
 * each test gets a fresh Scene, whose constructor unloads the previous scene's objects. A test
 * first calls Start to fill the pool and send Awake and Start. It then calls Run, which sends each
 * command as one frame and returns everything printed.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// One class, so that the tests, which share the engine's static state, run one at a time.
public class GameTests
{
    private Scene scene = new Scene();

    // Starts the scene with a pool as an inspector holds it: each category's five questions are
    // worth 100 to 500.
    private string Start(params string[] names)
    {
        foreach (string name in names)
        {
            // The pool is filled before Play, so it is in place when Awake and Start are sent. For
            // example, Start("A") gives questions A1 to A5 worth 100, 200, 300, 400 and 500.
            scene.manager.Categories.Add(new Categorie
            {
                categorieName = name,
                questions = Enumerable.Range(1, 5).Select(i => new Question { questionText = name + i, pointWorth = i * 100 }).ToList()
            });
        }
        return Capture(() => scene.Play());
    }

    private string Run(params string[] commands)
    {
        return Capture(() => Array.ForEach(commands, scene.Command));
    }

    private static string Capture(Action action)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // The result holds everything written while the action ran, including the screens Show
        // prints and logged errors.
        action();
        return output.ToString();
    }

    private string[] Headers()
    {
        return scene.columns.Select(column => column.butt.label).ToArray();
    }

    [Fact]
    public void StartListsThePoolOnThePreGameScreenOnly()
    {
        Assert.Equal("== Categories ==\n1. A\n2. B\n", Start("A", "B"));
    }

    [Fact]
    public void AddOpensTheEditorAndPutsTheRowOnTop()
    {
        Start("A");
        // The test expects a new category's editor to show empty questions with points 200 to
        // 1000. It also expects the Categories entry for B to have no questions, so its board
        // column is all locked tiles.
        Assert.Equal("== Editing B ==\n1.  | 200\n2.  | 400\n3.  | 600\n4.  | 800\n5.  | 1000\n", Run("add B"));
        Assert.Equal("== Categories ==\n1. B\n2. A\n", Run("close"));
        Assert.Empty(scene.manager.Categories[1].questions);
        Assert.Contains("\nB: () () () () ()\n", Run("board"));
    }

    [Fact]
    public void AddWarnsOnAnEmptyOrTakenName()
    {
        Start("A");
        Assert.StartsWith("> Input field is empty\n", Run("add"));
        Assert.StartsWith("> Category already exists\n", Run("add A"));
        Assert.Single(scene.manager.Categories);
    }

    [Fact]
    public void EditOpensTheSavedQuestions()
    {
        Start("A", "B");
        Assert.Equal("== Editing B ==\n1. B1 | 100\n2. B2 | 200\n3. B3 | 300\n4. B4 | 400\n5. B5 | 500\n", Run("edit 2"));
    }

    [Fact]
    public void SaveMakesTheFieldsTheQuestions()
    {
        Start();
        Assert.EndsWith("== Categories ==\n1. A\n", Run("add A", "q 1 Who?", "p 1 50", "save", "p 2 x", "save", "close"));
        Question[] questions = scene.manager.Categories[0].questions.ToArray();
        Assert.Equal(new[] { "Who?", "", "", "", "" }, questions.Select(q => q.questionText));
        // The first save stores question 1 as "Who?" worth 50. The test then expects a points
        // field of "x" to leave question 2 at 400 after the second save.
        Assert.Equal(new[] { 50, 400, 600, 800, 1000 }, questions.Select(q => q.pointWorth));
    }

    [Fact]
    public void DeleteAndClearDropRowsAndCategories()
    {
        Start("A", "B", "C");
        Assert.Equal("== Categories ==\n1. A\n2. C\n", Run("delete 2"));
        Assert.Equal(new[] { "A", "C" }, scene.manager.Categories.Select(c => c.categorieName));
        Assert.Equal("== Categories ==\n", Run("clear"));
        Assert.Empty(scene.manager.Categories);
    }

    [Fact]
    public void NewBoardDrawsSixByButtonOrCtrlR()
    {
        Start("A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L");
        string board = Run("board");
        Assert.Contains("\n" + scene.columns[0].butt.label + ": 100 200 300 400 500\n", board);
        string[] first = Headers();
        Assert.Equal(6, scene.manager.UsedCategories.Count);
        Run("ctrl+r");
        // Twelve categories make two boards of six. Sorting both boards' headers together must
        // give each letter once, which means no category is drawn twice, and the pool must end
        // empty.
        Assert.Equal("ABCDEFGHIJKL", string.Concat(first.Concat(Headers()).OrderBy(name => name)));
        Assert.Empty(scene.manager.Categories);
    }

    [Fact]
    public void FewerThanSixLeftGiveLockedFillersAndNoneTheDoneScreen()
    {
        Start("A", "B", "C", "D", "E", "F", "G", "H");
        Run("board");
        string[] first = Headers();
        string board = Run("board");
        // Eight categories leave two for the second board. The test expects four filler columns
        // headed X, with all five tiles locked, and then the done screen.
        Assert.Equal("ABCDEFGHXXXX", string.Concat(first.Concat(Headers()).OrderBy(name => name)));
        Assert.Equal(4, Regex.Matches(board, @"^X:( \(\d+\)){5}$", RegexOptions.Multiline).Count);
        Assert.Equal("== Done: no categories left ==\n", Run("board"));
    }

    [Fact]
    public void CtrlRMakesABoardAfterAResetFromTheDoneScreen()
    {
        Start("A");
        // The first ctrl+r draws a board, the second finds the pool empty, and reset then returns
        // the used category. A last ctrl+r must draw a board again.
        Run("ctrl+r", "ctrl+r", "reset");
        Assert.Contains("\nA: 100 200 300 400 500\n", Run("ctrl+r"));
    }

    [Fact]
    public void PickLocksTheTileAndShowsTheQuestion()
    {
        Start("A", "B", "C", "D", "E", "F");
        Run("board");
        string name = scene.columns[1].butt.label;
        // Column 2, tile 3 holds the third question, worth 300, whose text is the category name
        // followed by 3.
        Assert.Equal("== " + name + " for 300 ==\n" + name + "3\n", Run("pick 2 3"));
        Assert.Contains("\n" + name + ": 100 200 (300) 400 500\n", Run("back"));
    }

    [Fact]
    public void ResetReturnsTheUsedCategories()
    {
        Start("A", "B");
        Run("board");
        Assert.Equal("== Categories ==\n1. A\n2. B\n", Run("reset"));
        Assert.Equal(2, scene.manager.Categories.Count);
        Assert.Empty(scene.manager.UsedCategories);
    }

    [Fact]
    public void ScrollMovesTheListDown()
    {
        Start("A");
        // The test expects a scrollbar value of 0.25 to move the list down by 250.
        Assert.Equal("== Categories ==\n1. A\n(list moved down 250)\n", Run("scroll 0.25"));
    }

    [Fact]
    public void ExitQuitsTheGame()
    {
        Start();
        Run("exit");
        Assert.True(scene.quit);
    }

    [Fact]
    public void DebugLogsCalled()
    {
        Start();
        Assert.StartsWith("CALLED\n", Run("debug"));
    }
}
