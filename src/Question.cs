/// <summary>
/// One tile's question and the points it is worth.
/// </summary>
[System.Serializable]
public class Question
{
    public string questionText;
    public int pointWorth;
}
