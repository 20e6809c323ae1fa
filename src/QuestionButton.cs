/*
 * One point tile on the board. It shows its question's point value, and pressing it opens the
 * question view with that question. The tile then stays non-interactable until ReEnable, which
 * NewBoard and CategorieSetter call for each new board.
 */
using TMPro;
using UnityEngine;

public class QuestionButton : MonoBehaviour
{
    private Michsky.UI.Heat.PanelButton butt;
    private Question myQuestion;
    private string CategorieName;

    private void Awake()
    {
        butt = GetComponent<Michsky.UI.Heat.PanelButton>();
    }

    public void SetButtonQuestion(Question newQuestion, string CatName)
    {
        myQuestion = newQuestion;
        butt.buttonText = myQuestion.pointWorth.ToString();
        butt.UpdateUI();
        CategorieName = CatName;
    }

    public void OnPress()
    {
        butt.IsInteractable(false);
        butt.UpdateUI();
        Manager.instance.SwitchToViewQuesitons();
        QuestionLooker.instance.SetQuestion(myQuestion, CategorieName);
    }

    public void Disable()
    {
        butt.IsInteractable(false);
        butt.UpdateUI();
    }
    public void ReEnable()
    {
        if(butt == null)
        {
            Debug.Log("no button found: " + name);
        }
        butt.IsInteractable(true);
        butt.UpdateUI();
    }
}
