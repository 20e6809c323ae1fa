/*
 * Singleton that fills the question view's three text fields. QuestionButton.OnPress switches to
 * that screen and calls SetQuestion with the tile's question and category name.
 */
using TMPro;
using UnityEngine;

public class QuestionLooker : MonoBehaviour
{
    public TextMeshProUGUI CategorieName;
    public TextMeshProUGUI QuestionText;
    public TextMeshProUGUI PointsText;
    public static QuestionLooker instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.LogError("too many Question Lookers");
            // A duplicate removes only its own component, leaving the first instance in place.
            Destroy(this);
        }
    }

    public void SetQuestion( Question newQuesiton, string CatName)
    {
        CategorieName.text = CatName;
        QuestionText.text = newQuesiton.questionText;
        PointsText.text = newQuesiton.pointWorth.ToString();
    }
}
