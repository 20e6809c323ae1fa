// Stand-in for the Heat UI kit (Michsky.UI.Heat): buttons whose label is plain text, and a quest
// popup that prints its text.
using System;
using UnityEngine;

namespace Michsky.UI.Heat
{
    public class ButtonManager : MonoBehaviour
    {
        public string buttonText;
        /// <summary>
        /// What the label shows: buttonText at the last UpdateUI.
        /// </summary>
        public string label;

        public void UpdateUI()
        {
            label = buttonText;
        }
    }

    public class PanelButton : MonoBehaviour
    {
        public string buttonText;
        public string label;
        public bool interactable = true;

        public void UpdateUI()
        {
            label = buttonText;
        }

        public void IsInteractable(bool value)
        {
            interactable = value;
        }
    }

    public class QuestItem : MonoBehaviour
    {
        public string questText;

        public void AnimateQuest()
        {
            Console.WriteLine("> " + questText);
        }
    }
}
