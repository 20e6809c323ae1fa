// Stand-in for TextMeshPro: text fields and labels that hold their text, with no rendering.
using UnityEngine;

namespace TMPro
{
    public class TMP_InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
    }
}
