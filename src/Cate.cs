/*
 * Category list row: inst shows the category name, EditMe opens the category in the question
 * editor, and Die drops it from both of Manager's lists and destroys the row.
 */
using UnityEngine;

public class Cate : MonoBehaviour
{
    public Categorie myCategorie;

    public Michsky.UI.Heat.ButtonManager button;
    public void inst(Categorie newCat)
    {
        myCategorie = newCat;
        button.buttonText = newCat.categorieName;
        button.UpdateUI();
    }
    public void EditMe()
    {
        Manager.instance.SwitchToEditQuesitons();
        QuestionSetter.instance.EditCategorie(myCategorie);
    }
    public void Die()
    {
        CategoryManager.instance.RemoveCategory(myCategorie);
        Destroy(this.gameObject);
    }
}
