/*
 * Logs a fixed message when called; DontDestroyOnLoad keeps it across scene loads.
 */
using UnityEngine;

public class Debuggerrrr : MonoBehaviour
{
    public void DebugMessage()
    {
        Debug.Log("CALLED");
    }

    private void Start()
    {
        DontDestroyOnLoad(this);
    }
}
