/*
 * Flips a given panel between active and inactive, and opens one fixed store page through
 * Application.OpenURL.
 */
using UnityEngine;

public class TogglePanelButton : MonoBehaviour
{
    public void TogglePanel(GameObject panel)
    {
		panel.SetActive(!panel.activeSelf);
    }
   public void openAshtachamma()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.gartaria.ashtachamma");
    }
}
