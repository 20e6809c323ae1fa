/*
 * Central singleton that owns the category pools and switches screens by activating one and hiding
 * the rest. Categories holds the categories still available. NewBoard draws up to CategorieCount
 * of them at random onto the board and moves each into UsedCategories, so a category shows on one
 * board only until Reset returns them all. When nothing remains, done is set, the Done screen
 * shows, and Ctrl+R in Update stops drawing boards.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Manager : MonoBehaviour
{
    public List<Categorie> Categories;
    public List<Categorie> UsedCategories;
    public CategorieSetter[] CatButtons;
    public QuestionButton[] QuestionButtons;
    /// <summary>
    /// CategorieCount is the number of board columns NewBoard fills; QuestionCount sets how many
    /// questions the editor saves and how many a filler category gets.
    /// </summary>
    public static int CategorieCount = 6;
    public static int QuestionCount = 5;

    // My hard coded UI
    public static Manager instance;
    public GameObject MainGameScreen;
    public GameObject DoneScreen;
    public GameObject PreGameScreen;
    public GameObject QuestionsEditScreen;
    public GameObject QuestionViewScreen;
    public bool done = false;


    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.LogError("TOO MANY MANAGERS");
            Destroy(this);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        done = false;
        PreGameScreen.SetActive(true);
        DoneScreen.SetActive(false);
        MainGameScreen.SetActive(false);
        QuestionsEditScreen.SetActive(false);
        QuestionViewScreen.SetActive(false);
    }

    public void SwitchToViewQuesitons()
    {
        PreGameScreen.SetActive(false);
        DoneScreen.SetActive(false);
        MainGameScreen.SetActive(false);
        QuestionsEditScreen.SetActive(false);
        QuestionViewScreen.SetActive(true);
    }

    public void EndViewQuestions()
    {
        PreGameScreen.SetActive(false);
        DoneScreen.SetActive(false);
        MainGameScreen.SetActive(true);
        QuestionsEditScreen.SetActive(false);
        QuestionViewScreen.SetActive(false);
    }

    public void SwitchToEditQuesitons()
    {
        PreGameScreen.SetActive(false);
        DoneScreen.SetActive(false);
        MainGameScreen.SetActive(false);
        QuestionsEditScreen.SetActive(true);
        QuestionViewScreen.SetActive(false);
    }

    public void EndEditQuestions()
    {
        PreGameScreen.SetActive(true);
        DoneScreen.SetActive(false);
        MainGameScreen.SetActive(false);
        QuestionsEditScreen.SetActive(false);
        QuestionViewScreen.SetActive(false);
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void Reset()
    {
        // Returns every drawn category to Categories and clears done, so boards can be drawn
        // again.
        done = false;
        PreGameScreen.SetActive(true);
        QuestionsEditScreen.SetActive(false);
        QuestionViewScreen.SetActive(false);
        DoneScreen.SetActive(false);
        MainGameScreen.SetActive(false);
        foreach (var item in UsedCategories)
        {
            Categories.Add(item);
        }
        UsedCategories.Clear();
    }
    public void NewBoard()
    {
        PreGameScreen.SetActive(false);
        QuestionsEditScreen.SetActive(false);
        QuestionViewScreen.SetActive(false);
        DoneScreen.SetActive(false);
        MainGameScreen.SetActive(true);
        // Check to see if the First button needs assignin
        if (CatButtons.Length == 0)
        {
            // Looked up only when none were assigned in the Inspector; FindObjectsOfType returns
            // active objects only.
            CatButtons = FindObjectsOfType<CategorieSetter>();
            QuestionButtons = FindObjectsOfType<QuestionButton>();
        }
        // Reenable the buttons
        foreach (QuestionButton pushbutton in QuestionButtons)
        {
            pushbutton.ReEnable();
        }
        Categorie[] tmpCategories = new Categorie[CategorieCount];
        int Count = CategorieCount;
        bool emptyEnd = true;
        // With fewer than CategorieCount left, all of them are drawn and the remaining columns get
        // filler. For example, with 4 left, Count becomes 4 and columns 5 and 6 stay filler.
        if (Categories.Count < CategorieCount)
        {

            if (Categories.Count == 0)
            {
                // If the amount of remaining questions is 0 show the Done screen then return
                // No more categories
                MainGameScreen.SetActive(false);
                DoneScreen.SetActive(true);
                done = true;
                return;
            }

            Count = Categories.Count;
            emptyEnd = false;
        }

        // Assing random categories
        for (int i = 0; i < Count; i++)
        {
            // Random.Range with ints excludes the upper bound, so index is always valid; removing
            // each pick stops the same category being drawn twice on one board.
            int index = UnityEngine.Random.Range(0, Categories.Count);
            tmpCategories[i] = Categories[index];
            Categories.Remove(tmpCategories[i]);
            UsedCategories.Add(tmpCategories[i]);
        }

        // Put the empty categories at the end
        if (!emptyEnd)
        {
            // Every column first gets a filler category named X, which CategorieSetter disables;
            // the next loop then overwrites the first Count columns, leaving only the tail as
            // filler.
            foreach (CategorieSetter item in CatButtons)
            {
                item.SetCategorie(CreateEmptyCategorie());
            }
        }

        // Fill up the game board
        for (int i = 0; i < Count; i++)
        {
            CatButtons[i].SetCategorie(tmpCategories[i]);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Fires when either key goes down this frame while the other is held, so the keys can be
        // pressed in either order; only the left Control key counts.
        if (!done)
        {
            // Controll R to make a new board
            if ((Input.GetKey(KeyCode.R) && Input.GetKeyDown(KeyCode.LeftControl))
                ||
                (Input.GetKeyDown(KeyCode.R) && Input.GetKey(KeyCode.LeftControl)))
            {
                NewBoard();
            }
        }
    }

    /// <summary>
    /// Builds QuestionCount filler questions worth -200 under the name X. That name is what makes
    /// CategorieSetter disable the column, so these questions are never shown.
    /// </summary>
    public Categorie CreateEmptyCategorie()
    {
        List<Question> qs = new List<Question>();
        for(int i = 0; i < QuestionCount; i++)
        {
            Question newQuestion = new Question();
            newQuestion.questionText = "Who is the smartest one in the room?";
            newQuestion.pointWorth = -200;
            qs.Add(newQuestion);
        }
        Categorie emptyCat = new Categorie();
        emptyCat.questions = qs;
        emptyCat.categorieName = "X";
        return emptyCat;
    }


}
