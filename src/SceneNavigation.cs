/*
 * Runs the action named by ButtonText when this object is clicked: loading scenes, opening share
 * or store pages, showing leaderboards or ads, quitting, or closing popups. Start caches
 * SceneLogic and ButtonHandler by tag for the actions that need them. Stage scenes are named
 * "Stage " plus a level number, and after the last level navigation returns to the main menu.
 */
using UnityEngine;

public class SceneNavigation : MonoBehaviour {

    public string ButtonText;
    [HideInInspector]
    public ButtonHandler ButtonHandler;
    SceneLogic Scene;
    /// <summary>
    /// Highest stage number; gotoNextlevel returns to the main menu after it.
    /// </summary>
    int levelCount = 24;

    void Start()
    {
        // If either tagged object is missing, the exception is swallowed and the field stays null,
        // so the actions that use Scene need an object tagged SceneLogic.
        try
        {
            this.Scene = GameObject.FindGameObjectWithTag("SceneLogic").GetComponent<SceneLogic>();
            ButtonHandler = GameObject.FindGameObjectWithTag("ButtonHandler").GetComponent<ButtonHandler>();
        }
        catch
        {
        }
}

    void OnMouseDown()
    {
        switch (ButtonText)
        {
            case "PLAY":
                Application.LoadLevel("Level Picker");
                break;

            case "LEADERBAORD":
                Application.LoadLevel("Stage 1");
                break;

            case "CONTINUE":
                gotoNextlevel();
                break;

            case "MAIN MENU":
                Application.LoadLevel("Main Menu");
                break;

            case "SHARE":
                showHideSocialContainer();
                break;

            case "FACEBOOK":
                Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.AlsaRel.Crazy_Creeps");
                break;

            case "RATE":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.AlsaRel.Crazy_Creeps");
                break;

            case "TWITTER":
                Application.OpenURL("http://twitter.com/home?status=https://play.google.com/store/apps/details?id=com.AlsaRel.Crazy_Creeps");
                break;

            case "QUIT":
                quit();
                break;

            case "CLOSEPOPUP":
                ClosePopUp();
                break;

            case "CLOSENEXT":
                CloseNextLevel();
                break;


            // RemovePopup lowers the popup count, which unpauses once it reaches zero. The stage
            // is then reloaded by name, e.g. Level "3" loads "Stage 3".
            case "REPLAY":
                Scene.RemovePopup();
                Application.LoadLevel("Stage " + Scene.Level);                    
                break;

            case "NEXT":
                Scene.RemovePopup();
                gotoNextlevel();
                break;

            case "QUIT TO MAIN":
                Scene.RemovePopup();
                Application.LoadLevel("Main Menu");
                break;


            case "SHOWLEADERBOARD":
                PlayServicesWrapper.PromptAuthenticate();
                LeaderboardBehaviour.ShowLeaderboard(this.Scene.Level);
                break;

            case "LEADERBOARDALL":
                PlayServicesWrapper.PromptAuthenticate();
                LeaderboardBehaviour.ShowAllLeaderboards();
                break;

            case "MOREGAMES":
                StartAppAdShower.ShowFullScreenAd();
                break;

        }

        // Checked after the switch for any label containing LEVEL, e.g. "LEVEL 7" loads "Stage 7".
        if (ButtonText.Contains("LEVEL"))
        {
            string level = ButtonText.Replace("LEVEL ", "");
            Application.LoadLevel("Stage " + level);
        }
    }
        
    void showHideSocialContainer()
    {
        DefaultHide dh = GameObject.FindGameObjectWithTag("SocialContainer").GetComponent<DefaultHide>();
        dh.ShowHide();
    }

    /// <summary>
    /// Looks up SceneLogic again rather than using the cached field. Level 23 loads Stage 24, while
    /// level 24 or higher loads the main menu.
    /// </summary>
    void gotoNextlevel()
    {
        SceneLogic Scene = GameObject.FindGameObjectWithTag("SceneLogic").GetComponent<SceneLogic>();

        int level = int.Parse(Scene.Level);

        if (level < this.levelCount)
        {
            Application.LoadLevel("Stage " + (level + 1));
        }
        else
        {
            Application.LoadLevel("Main Menu");            
        }
    }

    void quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Destroys the whole popup, which is this button's parent, then clears the handler's popup
    /// flag and lowers the popup count; failures in those last two steps are swallowed.
    /// </summary>
    public void ClosePopUp()
    {
        Destroy(this.gameObject.transform.parent.gameObject);
        try
        {
            ButtonHandler.isShowingPopup = false;
            Scene.RemovePopup();
        }
        catch { }
    }

    /// <summary>
    /// Both calls share one try, so the popup closes only when Dispose finishes without an
    /// exception.
    /// </summary>
    public void CloseNextLevel()
    {
        try
        {
            this.gameObject.GetComponent<NextLevelDisplayer>().Dispose();
            this.ClosePopUp();
        }
        catch { }
    }
    
}
