/*
 * Shows one of three modal help popups chosen by popupMessage: "NewPlayer", "CandyBomb" or
 * "GeneralHelp". Start sizes the window as percentages of the screen and sets the font sizes.
 * OnGUI draws the window through the immediate-mode GUI and holds game time at zero while render
 * is true. WindowFunction lays out that popup's labels, images and buttons. A dismiss button
 * clears render, restores Time.timeScale to 1 and destroys the popup's GameObject. The NewPlayer
 * greeting appears only on a first run, tracked by the "New" PlayerPrefs key.
 */
using UnityEngine;

public class PopupBehaviour : MonoBehaviour
{
    public GUIStyle Style;
    public GUIStyle ButtonStyle;
    public GameObject additionalPopup;
    private GUIStyle textStyle;
    public Texture[] Images;
    public string popupMessage;
    private Rect window;
    /// <summary>
    /// Cleared when the popup is dismissed, or at Start when the greeting was already shown; while
    /// true, OnGUI keeps drawing and keeps time frozen.
    /// </summary>
    bool render = true;

    void Start()
    {
        // An absent "New" key reads as the -1 default, so the greeting window is sized and the key
        // is written; any later run finds the key and hides the popup.
        if (popupMessage == "NewPlayer")
        {
            if (PlayerPrefs.GetInt("New", -1)== -1)
            {
                this.window = new Rect(width(30), height(20), width(40), height(25));
                PlayerPrefs.SetInt("New", 1);
            }            
            else render = false; 
        }

        if (popupMessage == "CandyBomb")
        {
            this.window = new Rect(width(30), height(20), width(52), height(45));
        }

        if (popupMessage == "GeneralHelp")
        {
            this.window = new Rect(width(20), height(10), width(60), height(75));
        }

        // Font sizes follow screen height with integer division, e.g. on a 1080-pixel screen
        // labels get 1080 / 35 = 30 and buttons 1080 / 25 = 43.
        textStyle = new GUIStyle();
        textStyle.fontSize = Screen.height / 35;
        textStyle.wordWrap = true;
        ButtonStyle.fontSize = Screen.height/25;
    }

    /// <summary>
    /// Converts a percentage of screen width to pixels, e.g. width(30) on a 1920-pixel screen gives
    /// 576; height does the same with screen height.
    /// </summary>
    float width(float i)
    {
        return Screen.width * (i / 100);
    }

    float height(float i)
    {
        return Screen.height * (i / 100);
    }

    void OnGUI()
    {
        if (render)
        {
            Style.fontSize = Screen.height / 20;
            // Set on every GUI pass, so game time stays frozen for as long as the popup renders;
            // only the dismiss buttons set it back to 1.
            Time.timeScale = 0;

            if (popupMessage == "CandyBomb")
            {
                // GUI.Window returns the rectangle after any drag, and storing it back keeps the
                // moved position for the next pass.
                this.window = GUI.Window(0, window, WindowFunction, "Candy Bombs!", Style);
            }

            if (popupMessage == "GeneralHelp")
            {
                this.window = GUI.Window(0, window, WindowFunction, string.Empty, Style);
            }

            if (popupMessage == "NewPlayer")
            {
                this.window = GUI.Window(0, window, WindowFunction, "Hi!", Style);
            }
        }
    }


    /// <summary>
    /// Rectangles here are relative to the window's top-left corner. GUI.DragWindow at the end
    /// makes the whole window draggable.
    /// </summary>
    void WindowFunction(int windowID)
    {
        if (popupMessage == "NewPlayer")
        {
            if (GUI.Button(new Rect(width(25), height(15), width(10), height(8)), "No thanks", ButtonStyle))
            {
                render = false;
                Time.timeScale = 1;
                Destroy (this.gameObject);
            }

            if (GUI.Button(new Rect(width(5), height(15), width(10), height(8)), "Yes", ButtonStyle))
            {
                render = false;
                Time.timeScale = 1;
                // The follow-up popup is created before this one is destroyed, and Destroy takes
                // effect only after the current frame.
                Instantiate(additionalPopup);
                Destroy(this.gameObject);
            }

            string text = "    You're new here. Want some tips?";
            GUI.Label(new Rect(width(5), height(7),  width(45), height(20)), text, textStyle);
            // NewPlayer and CandyBomb read only Images[0], but GeneralHelp reads Images[0] to
            // Images[2], so that layout needs three entries.
            GUI.DrawTexture(new Rect(0, 0, width(5), width(5)), Images[0]);
        }


        if (popupMessage == "CandyBomb")
        {
            if (GUI.Button(new Rect(width(20), height(32.5f), width(10), height(8)), "Got it!", ButtonStyle))
            {
                render = false;
                Time.timeScale = 1;
                Destroy(this.gameObject);
            }

            string text = "     Get a Candy Bomb for every 25 creeps that you hit while playing. Candy Bombs can be used in-game to shoot candy down from ANY position you place it. It doesn't even use your candy!";
            GUI.Label(new Rect(width(3), height(7), width(45), height(20)), text, textStyle);
            text = "To use a Candy Bomb, simply drag and drop it. It will explode and send candy flying downwards.";
            GUI.Label(new Rect(width(3), height(20), width(45), height(20)), text, textStyle);
            GUI.DrawTexture(new Rect(0, 0, width(5), width(5)), Images[0]);
        }

        if (popupMessage == "GeneralHelp")
        {
            // textStyle is shared by every label. The heading sets bold and a larger size, and
            // both are reset to normal weight and the Start size before the numbered list; without
            // that reset the list would be drawn bold and large.
            textStyle.fontSize = Screen.height / 20;
            textStyle.fontStyle = FontStyle.Bold;
            string text = "Here's how to play:";
            GUI.Label(new Rect(width(20), height(3), width(50), height(6)), text, textStyle);

            textStyle.fontStyle = FontStyle.Normal;
            textStyle.fontSize = Screen.height / 35;
            text = "1. Stop Creeps from getting to the bottom of the screen";
            GUI.Label(new Rect(width(4), height(12), width(50), height(6)), text, textStyle);

            text = "2. Drag the cannons to aim and fire candy";
            GUI.Label(new Rect(width(4), height(18), width(50), height(6)), text, textStyle);

            text = "3. If your candy runs out before the creeps do, you lose";
            GUI.Label(new Rect(width(4), height(24), width(50), height(6)), text, textStyle);

            text = "4. Cannons use candy, but the creeps also eat some if they get to the bottom!";
            GUI.Label(new Rect(width(4), height(30), width(50), height(6)), text, textStyle);

            text = "5. You don't have to stop all the creeps, just the number shown at the top";
            GUI.Label(new Rect(width(4), height(36), width(50), height(6)), text, textStyle);

            text = "6. Candy goes away after a short while, but only after hitting something";
            GUI.Label(new Rect(width(4), height(42), width(50), height(6)), text, textStyle);
            GUI.DrawTexture(new Rect(width(10), height(50), width(6.9376025f), width(5)), Images[0]);
            GUI.DrawTexture(new Rect(width(25), height(50), width(5), width(5)), Images[1]);
            GUI.DrawTexture(new Rect(width(40), height(47.5f), width(7.5f), width(7.5f)), Images[2]);

            if (GUI.Button(new Rect(width(25), height(62.5f), width(10), height(8)), "Got it!", ButtonStyle))
            {
                render = false;
                Time.timeScale = 1;
                Destroy(this.gameObject);
            }
        }

        GUI.DragWindow();
    }

}
