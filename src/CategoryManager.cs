/*
 * Builds and maintains the on-screen list of category rows that mirrors Manager.Categories. Start
 * creates one row for each stored category. The parameterless AddCategory turns the input field's
 * text into a new category, a new row and an editor session. Rows removed through Cate.Die or
 * ClearCategorys also take their category out of Manager's lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class CategoryManager : MonoBehaviour
{
    private Manager man;

    public TMP_InputField field;

    public Michsky.UI.Heat.QuestItem warning;

    public GameObject CategoryPrefab;
    public GameObject PrefabParent;


    public static CategoryManager instance;
    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        man = Manager.instance;
        foreach(var item in man.Categories)
        {
            // Each call also switches to the edit screen and loads that category into the editor,
            // so the last category loaded is the one that stays in QuestionSetter.
            AddCategory(item);
        }
    }

    public void AddCategory()
    {
        // Names are matched exactly, and only against Categories, so a name that is now in
        // UsedCategories passes this check.
        if (!man.Categories.Select(w => w.categorieName).Contains(field.text) && field.text != "")
        {
            Categorie NewCat = new Categorie();
            NewCat.categorieName = field.text;
            // The category starts with no questions, so the editor shows its default layout and
            // its board tiles stay disabled until SaveCategorie fills the list.
            NewCat.questions = new List<Question>();
            man.Categories.Add(NewCat);

            GameObject tmpCat = Instantiate(CategoryPrefab, Vector3.zero, Quaternion.identity, PrefabParent.transform);
            tmpCat.transform.GetComponent<Cate>().inst(NewCat);
            tmpCat.transform.localRotation = Quaternion.Euler(0, 180, 0);
            tmpCat.transform.SetAsFirstSibling(); // This will place the new GameObject as the first child of the target parent

            field.text = "";

            Manager.instance.SwitchToEditQuesitons();
            QuestionSetter.instance.EditCategorie(NewCat);
        }
        else
        {
            if(field.text == "")
            {
                warning.questText = "Input field is empty";
            }
            else
            {
                warning.questText = "Category already exists";
            }
            warning.AnimateQuest();
        }
    }

    /// <summary>
    /// Unlike the other overload, this only builds a row for an existing category: it does not add
    /// it to Categories, and it appends the row last instead of first.
    /// </summary>
    public void AddCategory(Categorie newCat)
    {
        GameObject tmpCat = Instantiate(CategoryPrefab, Vector3.zero, Quaternion.identity, PrefabParent.transform);
        tmpCat.transform.GetComponent<Cate>().inst(newCat);
        tmpCat.transform.localRotation = Quaternion.Euler(0, 180, 0);

        Manager.instance.SwitchToEditQuesitons();
        QuestionSetter.instance.EditCategorie(newCat);
    }

    public void RemoveCategory(Categorie name)
    {
        man.Categories.Remove(name);
        man.UsedCategories.Remove(name);
    }

    public void ClearCategorys()
    {
        // Each row's Die also removes its category from Manager's lists, so this empties the data
        // and not just the view; only active rows are found.
        Cate[] rows = FindObjectsOfType<Cate>(); 
        foreach(var item in rows)
        {
            item.Die();
        }
    }
}
