/*
 * Singleton editor for one category's questions at a time. EditCategorie resets every field to its
 * default, then copies the category's existing questions over the defaults. SaveCategorie replaces
 * the category's list with exactly QuestionCount questions read from the fields.
 */
using TMPro;
using UnityEngine;

public class QuestionSetter : MonoBehaviour
{
    // questions and points have to both have 5 items in the arrays
    public TMP_InputField[] Questions;
    public TMP_InputField[] Points;
    public TextMeshProUGUI Header;

    public Categorie currentCategorie;
    public static QuestionSetter instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.LogError("too many Question Setters");
            Destroy(this);
        }
    }

    public void EditCategorie(Categorie newTarget)
    {
        currentCategorie = newTarget;
        ResetLayout();
        // The loop runs over the stored questions only, so a new empty category keeps every
        // default.
        for (int i = 0; i < currentCategorie.questions.Count; i++)
        {
            Questions[i].text = currentCategorie.questions[i].questionText;
            Points[i].text = currentCategorie.questions[i].pointWorth.ToString();
        }
        Header.text = newTarget.categorieName;
    }

    public void SaveCategorie()
    {
        Question[] newQuestions = new Question[Manager.QuestionCount];
        for (int i = 0; i < Manager.QuestionCount; i++)
        {
            Question newQuestion = new Question();
            newQuestion.questionText = Questions[i].text;
            // Throws on empty or non-numeric points input, before the list is touched.
            newQuestion.pointWorth = int.Parse(Points[i].text);
            newQuestions[i] = newQuestion;
        }
        currentCategorie.questions.Clear();
        currentCategorie.questions.AddRange(newQuestions);
    }

    private void ResetLayout()
    {
        for (int i = 0; i < Manager.QuestionCount; i++)
        {
            Questions[i].text = "";
            // Default points rise by 200 per row: 200, 400, 600, 800 and 1000 for the five rows.
            Points[i].text = (200 + i * 200).ToString();
        }
    }
}
