/*
 * Handles a UI button click according to its configured type. Pause and resume swap which of the
 * two buttons is visible and toggle Time.timeScale. Restart reloads the scene.
 */
using UnityEngine;

public class ButtonClickEvent : MonoBehaviour {
    public enum enuClickType
    {
        pause,
        reusme,
        restart
    }

    public enuClickType Type;
    public GameObject Pause;
    public GameObject Resume;

    void OnClick()
    {
        switch(Type)
        {
            case enuClickType.pause:
                Resume.SetActive(true);
                Pause.SetActive(false);
                // A time scale of zero makes Time.deltaTime zero, so movement scaled by it, such
                // as Bullet's, halts until resume sets the scale back to one.
                Time.timeScale = 0;
                break;
            case enuClickType.reusme:
                Pause.SetActive(true);
                Resume.SetActive(false);
                Time.timeScale = 1;
                break;
            case enuClickType.restart:
                // Time.timeScale is global and survives a scene load, so restarting from pause
                // must reset it first.
                Time.timeScale = 1;
                Application.LoadLevel("Game");
                break;
        }
    }
}
