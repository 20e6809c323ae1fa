using System.Collections.Generic;

/// <summary>
/// A named set of questions, one per tile of its board column.
/// </summary>
[System.Serializable]
public class Categorie
{
    public string categorieName;
    public List<Question> questions;
}
