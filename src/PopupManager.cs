/*
 * Opens a help popup chosen by PopupType when this object is clicked. A popup is created only if
 * no object with the matching tag exists, so repeated clicks don't stack copies.
 */
using UnityEngine;

public class PopupManager : MonoBehaviour {

    public GameObject CandyBombPopup;
    public GameObject GeneralHelpPopup;
    public string PopupType;

    void OnMouseDown()
    {

        if (PopupType == "CandyBomb")
        {
            if(GameObject.FindGameObjectWithTag("CandyBombPopup")==null)
                Instantiate(CandyBombPopup);
        }

        if (PopupType == "GeneralHelp")
        {
            if (GameObject.FindGameObjectWithTag("GeneralHelpPopup") == null)
                Instantiate(GeneralHelpPopup);
        }
    }
}
