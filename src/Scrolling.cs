/*
 * Slides target vertically with the scrollbar: a value of 0.5 with down at 1000 puts it 500 units
 * below its Awake position.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Scrolling : MonoBehaviour
{

    public int down = 1000;
    private Vector3 startepos;
    public GameObject target;
    public Scrollbar bar;

    private void Awake()
    {
        startepos = target.transform.localPosition;
    }
    public void Scroll()
    {
        target.transform.localPosition = startepos + new Vector3(0, -bar.value * down, 0);
    }
}
