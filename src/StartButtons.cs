/*
 * Copies this component's Mode string onto the shared game instance when setMode runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartButtons : MonoBehaviour
{
    public string Mode;

    public void setMode()
    {
        game.Instance.Mode = Mode;
    }
}
