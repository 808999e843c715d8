/*
 * Pages the level-select screen through levels in blocks the size of its LevelBubbleText children.
 * currentNumber is the next level to show; each page gives the bubbles consecutive numbers and
 * redraws them. Each SceneNavigation child's button text becomes "LEVEL n" when that level exists
 * and is unlocked, otherwise empty. Unlock progress comes from the saved unlockLevel preference.
 */
using UnityEngine;
public class LevelManagerBehaviour : MonoBehaviour
{
    int currentNumber = 1;
    public int TotalLevels;
    void Start()
    {
        GotoNextRange();
    }
    public void GotoNextRange()
    {
        // Forward is refused once currentNumber + 1 reaches TotalLevels; bubbles past TotalLevels
        // are cleared but still advance the counter. Example: 6 bubbles and 20 levels show 1 to 6
        // and leave currentNumber at 7.
        if ((currentNumber + 1) < TotalLevels)
        {
            // The button loop needs the page's first number, because the bubble loop advances
            // currentNumber.
            var tempCurrentNumber = currentNumber;
            foreach (var bubbleText in gameObject.GetComponentsInChildren<LevelBubbleText>())
            {
                if ((currentNumber > 0) && (currentNumber <= TotalLevels))
                {
                    bubbleText.RemoveText();
                    bubbleText.Number = currentNumber + "";
                    bubbleText.CreateText();
                }
                else
                {
                    bubbleText.RemoveText();
                }
                currentNumber++;
            }

            foreach (var bubbleButton in gameObject.GetComponentsInChildren<SceneNavigation>())
            {
                if ((tempCurrentNumber > 0) && (tempCurrentNumber <= TotalLevels) && IsLevelUnlocked(tempCurrentNumber + ""))
                {
                    bubbleButton.ButtonText = "LEVEL " + tempCurrentNumber;
                }
                else
                {
                    bubbleButton.ButtonText = string.Empty;
                }
                tempCurrentNumber++;
            }
        }
    }
    public void GotoPreviousRange()
    {
        var bubbleTexts = gameObject.GetComponentsInChildren<LevelBubbleText>();
        // currentNumber sits one past the shown page, so going back subtracts two page lengths.
        // Example: 6 bubbles on page 7 to 12 leave it at 13; 13 - 7 = 6 > 0, so it restarts at 1.
        // On the first page 7 - 7 = 0 and nothing changes.
        if ((currentNumber - (bubbleTexts.Length + 1)) > 0)
        {
            currentNumber = currentNumber - (bubbleTexts.Length * 2);
            var tempCurrentNumber = currentNumber;
            foreach (var bubbleText in bubbleTexts)
            {
                if ((currentNumber > 0) && (currentNumber <= TotalLevels))
                {
                    bubbleText.RemoveText();
                    bubbleText.Number = currentNumber + "";
                    bubbleText.CreateText();
                }
                else
                {
                    bubbleText.RemoveText();
                }
                currentNumber++;
            }
            foreach (var bubbleButton in gameObject.GetComponentsInChildren<SceneNavigation>())
            {

                if ((tempCurrentNumber > 0) && (tempCurrentNumber <= TotalLevels) && IsLevelUnlocked(tempCurrentNumber + ""))
                {
                    bubbleButton.ButtonText = "LEVEL " + tempCurrentNumber;
                }
                else
                {
                    bubbleButton.ButtonText = string.Empty;
                }
                tempCurrentNumber++;
            }
        }
    }

    public bool IsLevelUnlocked(string level)
    {
        // Level n is unlocked when n is at most the saved level plus one; with nothing saved only
        // "1" is. Example: saved "4" unlocks 1 to 5. Both strings go through int.Parse, which
        // throws on non-numeric text.
        if (PlayerPrefs.HasKey("unlockLevel"))
        {
            var currentLevel = PlayerPrefs.GetString("unlockLevel");
            var savedLevel = int.Parse(currentLevel);
            var levelNumber = int.Parse(level);
            if ((savedLevel + 1) >= levelNumber)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            if (level == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
