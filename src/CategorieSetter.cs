using UnityEngine;

/// <summary>
/// One board column: a header button plus point tiles, where tile i shows question i of the
/// assigned category.
/// </summary>
public class CategorieSetter : MonoBehaviour
{
    public Michsky.UI.Heat.PanelButton butt;
    private Categorie myCategorie;

    public QuestionButton[] myButtons;
    public void SetCategorie(Categorie newCategorie)
    {
        if (butt == null)
        {
            Debug.Log("PanelButton doesnt exist: " + name);
        }
        myCategorie = newCategorie;
        butt.buttonText = newCategorie.categorieName;
        butt.UpdateUI();
        for (int i = 0; i < myButtons.Length; i++)
        {
            myButtons[i].ReEnable();
            // "X" marks a filler category, so its tiles are disabled instead of showing the filler
            // questions; so are tiles past the category's questions, as in a new unsaved category.
            if (myCategorie.categorieName == "X" || i >= myCategorie.questions.Count)
            {
                myButtons[i].Disable();
            }
            else
            {
                myButtons[i].SetButtonQuestion(myCategorie.questions[i], myCategorie.categorieName);
            }
        }
    }
}
