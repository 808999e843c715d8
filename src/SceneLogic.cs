/*
 * Holds the state of one level: candy, creep count and score. Start resets them from the inspector
 * totals. Update waits StartTime seconds, builds the HUD, then refreshes the texts each frame and
 * checks for loss or win. Other components change that state through SubtractCandy, SubtractEnemy,
 * AddScore and AddCandyBombKill. Results and candy bomb stock persist in PlayerPrefs. AddPopup and
 * RemovePopup keep an open-popup count that pauses and resumes time and audio. Level is either
 * "MAIN MENU", which skips gameplay, or a level number kept as text.
 */
using UnityEngine;
using System.Diagnostics;

public class SceneLogic : MonoBehaviour
{
    /// <summary>
    /// Starting totals; Start copies them into EnemyCount and CandyCount, which change during play.
    /// </summary>
    public float Enemies;
    public float EnemySpawnInterval;
    /// <summary>
    /// Seconds the stopwatch must reach before the HUD is built. Spawner also uses this value as
    /// the delay before its first spawn.
    /// </summary>
    public float StartTime;
    public float Candy;
    public float SceneHeight;
    /// <summary>
    /// Parsed with int.Parse in win and updateUnlockLevel, and appended to the high score key, so
    /// any value but "MAIN MENU" must be a number.
    /// </summary>
    public string Level;
    public float AmmoExpirationTime;

    [HideInInspector]
    public float Score;
    /// <summary>
    /// Points for each hit type, added by AddScore.
    /// </summary>
    public float NormalPoints;
    public float SnipePoints;
    public float AirPoints;
    public float DoublePoints;
    public float TriplePoints;
    public float ComboPoints;
    int displayScore;
    Stopwatch startTimer;
    public GameObject CandyBomb;
    /// <summary>
    /// Counters for the current run only, set to zero when the HUD is built; the lasting totals
    /// live in PlayerPrefs.
    /// </summary>
    public int CandyBombKillsEarned;
    public int CandyBombsEarned;

    /// <summary>
    /// Number of open popups; Pause is applied while it is positive.
    /// </summary>
    public int popupCount;

    public GameObject EndBoard;
    public GameObject BonusCandyBoard;
    public GameObject ScorePanel;
    public GameObject NextLevelPanel;
    GameObject instantiatedScorePanel;

    public GameObject CandyCreepPanel;
    GameObject instantiatedCandyCreepPanel;

    public GameObject Text;
    GameObject scoreText;
    GameObject creepText;
    GameObject candytext;

    public GameObject PauseButton;
    GameObject instantiatedPauseButton;
    public GameObject ReplayButton;
    GameObject instantiatedReplayButton;

    public bool IsPaused = false;

    public GameObject MusicLoop;

    [HideInInspector]
    public float CandyCount { get; set; }
    [HideInInspector]
    public float EnemyCount { get; set; }
    [HideInInspector]
    public bool HasGameStarted { get; set; }
    [HideInInspector]
    public bool IsGameOver { get; set; }
    public string GameOverState { get; set; }

    void Start()
    {
        // Each group sits in its own try, so an exception in one is swallowed and the later groups
        // still run.
        try
        {
            SceneHeight = Screen.height;
            IsGameOver = false;
            HasGameStarted = false;
            IsPaused = false;
        }
        catch
        {
        }

        try
        {
            if (this.Level != "MAIN MENU")
            {
                // An absent Sound key reads as 0 here, so audio stays muted unless the key holds
                // 100, the value SoundButtonBehaviour stores for sound on.
                if (PlayerPrefs.GetInt("Sound") == 100)
                {
                    AudioListener.volume = 1.0f;
                }
                else
                {
                    AudioListener.volume = 0.0f;
                }
            }
            else
            {
                if (AdTracker.isTimeToShowAd())
                {
                    StartAppAdShower.ShowFullScreenAd();
                }
            }
        }
        catch { }
            
        try
        {    
            startTimer = new Stopwatch();
            startTimer.Start();

            // Time scale is set back to 1 because a pause or popup in the previous scene may have
            // left it at 0.
            Time.timeScale = 1;
            GameOverState = string.Empty;
            CandyCount = Candy;
            Score = 0;
            EnemyCount = Enemies;
        }
        catch { }

        try
        {
            if (GoogleAnalytics.instance)
            {
                GoogleAnalytics.instance.LogScreen(this.Level);
            }
        }
        catch { }
    }

    /// <summary>
    /// OnEnable runs before Start, so an ad request is already under way when the main menu checks
    /// whether to show one.
    /// </summary>
    void OnEnable()
    {
        StartAppAdShower.Load();
    }

    void Update()
    {
        // Reset stops and zeroes the stopwatch, so with a positive StartTime this setup block runs
        // only once.
        if (startTimer.Elapsed.Seconds >= StartTime)
        {
            if (Level != "MAIN MENU")
            {
                // HUD pieces go to viewport points converted to world space: the candy/creep panel
                // at top centre, the score panel at top left and the pause button at top right.
                Vector2 pos = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1.0f, 0));
                instantiatedCandyCreepPanel = Instantiate(CandyCreepPanel, pos, Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
                
                pos = Camera.main.ViewportToWorldPoint(new Vector3(0.0f, 1.0f, 0));
                instantiatedScorePanel = Instantiate(ScorePanel, pos, Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;

                pos = Camera.main.ViewportToWorldPoint(new Vector3(1.0f, 1.0f, 0));
                instantiatedPauseButton = Instantiate(PauseButton, pos, Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
                // The replay button sits 5 world units left of the pause button.
                pos.x -= 5;
                instantiatedReplayButton = Instantiate(ReplayButton, pos, Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;

                // GUIText reads its position as viewport coordinates, so (0.5, 1.0) is top centre.
                // The font size is a fifteenth of the screen height, e.g. 72 on a 1080-pixel
                // screen.
                candytext = Instantiate(Text, new Vector2(0.5f, 1.0f), Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
                foreach (var newText in candytext.GetComponentsInChildren<GUIText>())
                {
                    newText.text = "Candy: " + CandyCount;
                    newText.anchor = TextAnchor.UpperCenter;
                    newText.fontSize = ((int)this.SceneHeight / 15);
                }

                creepText = Instantiate(Text, new Vector2(0.5f, 0.94f), Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
                foreach (var newText in creepText.GetComponentsInChildren<GUIText>())
                {
                    newText.text = "Creeps: " + EnemyCount;
                    newText.anchor = TextAnchor.UpperCenter;
                    newText.fontSize = ((int)this.SceneHeight / 15);
                }

                scoreText = Instantiate(Text, new Vector2(0.01f, 1.0f), Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
                foreach (var newText in scoreText.GetComponentsInChildren<GUIText>())
                {
                    newText.text = "Score: " + Score;
                    newText.anchor = TextAnchor.UpperLeft;
                    newText.fontSize = ((int)this.SceneHeight / 15);
                }

                pos = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0.0f));
                Instantiate(MusicLoop, pos, Quaternion.Euler(new Vector3(0, 0, 0)));
                
                AudioListener.pause = false;

                // Run counters start at zero, and one bomb object is spawned if the stored stock
                // allows.
                CandyBombKillsEarned = 0;
                CandyBombsEarned = 0;
                CheckCandyBombSpawn();
            }
            HasGameStarted = true;
            startTimer.Reset();
        }        
        
        if (HasGameStarted & Level != "MAIN MENU")
        {
            updateTexts();
        }

        // A negative candy count loses at once. Exactly zero goes through checkGameover, which
        // waits until no Ammo object remains. The loss checks run before the win check, so if both
        // hold in one frame IsGameOver is already set and win is skipped.
        if(CandyCount < 0 & !IsGameOver)
        {
            lose();
        }

        if (CandyCount == 0 & !IsGameOver)
        {
            checkGameover();
        }   

        // win and lose return straight away on the main menu, so these checks change nothing
        // there.
        if(EnemyCount <= 0 & !IsGameOver)
        {
            win();            
        }
    }

    /// <summary>
    /// Only candytext is checked, because Update creates the three text objects together.
    /// </summary>
    void updateTexts()
    {
        if (candytext != null)
        {
            foreach (var newText in creepText.GetComponentsInChildren<GUIText>())
            {
                newText.text ="Creeps: " + EnemyCount;
            }

            foreach (var newText in candytext.GetComponentsInChildren<GUIText>())
            {
                newText.text = "Candy: " + CandyCount;
            }

            foreach (var newText in scoreText.GetComponentsInChildren<GUIText>())
            {
                newText.text = "Score: " + Score;
            }
        }
    }

    public bool HasCandyLeft()
    {
        if (this.CandyCount > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unknown type names add nothing, and no points are added while EnemyCount is negative.
    /// </summary>
    public void AddScore(string type)
    {
        if (this.EnemyCount >= 0)
        {
            switch (type)
            {
                case "Normal":
                    this.Score += NormalPoints;
                    break;

                case "Snipe":
                    this.Score += SnipePoints;
                    break;

                case "Air":
                    this.Score += AirPoints;
                    break;
                    
                case "Double":
                    this.Score += DoublePoints;
                    break;

                case "Triple":
                    this.Score += TriplePoints;
                    break;

                case "Combo":
                    this.Score += ComboPoints;
                    break;
            }
        }
    }

    /// <summary>
    /// There is no floor, so the count can drop below zero, which Update treats as an immediate
    /// loss.
    /// </summary>
    public void SubtractCandy(int count)
    {
        this.CandyCount -= count;
    }

    /// <summary>
    /// The count never drops below zero, so kills after the last creep don't push it negative.
    /// </summary>
    public void SubtractEnemy()
    {
        if (this.EnemyCount > 0)
        {
            this.EnemyCount--;
        }
    }

    /// <summary>
    /// The loss is declared only when no object tagged Ammo is left, so shots already fired still
    /// count before the game ends.
    /// </summary>
    void checkGameover()
    {
        if (Level != "MAIN MENU")
        {
            GameObject leftoverCandi = GameObject.FindGameObjectWithTag("Ammo");

            if (leftoverCandi == null && this.CandyCount <= 0 && !IsGameOver)
            {
                lose();
            }
        }
    }


    /// <summary>
    /// Replaces the HUD with the end board at screen centre. popupCount is raised directly, not
    /// through AddPopup, so the board counts as open but does not pause.
    /// </summary>
    void showEnd()
    {
        if (EndBoard != null)
        {
            Destroy(candytext);
            Destroy(scoreText);
            Destroy(creepText);
            Destroy(instantiatedPauseButton);
            Destroy(instantiatedCandyCreepPanel);
            Destroy(instantiatedScorePanel);
            Destroy(instantiatedReplayButton);
            Vector2 pos = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));
            Instantiate(EndBoard, pos, Quaternion.Euler(new Vector3(0, 0, 0)));
            popupCount++;
        }
    }

    void win()
    {
        if (Level != "MAIN MENU")
        {
            // Leftover candy becomes points, e.g. 7 candy gives 700, and a negative count gives no
            // bonus. The bonus is added before setHighScore, so the saved record includes it.
            var bonus = this.CandyCount * 100;
            if (bonus < 0) bonus = 0;

            this.Score += bonus;
            setHighScore();
            GameOverState = "win";
            IsGameOver = true;
            showEnd();
            updateUnlockLevel();

            try
            {
                StartAppAdShower.ShowFullScreenAd();
            }
            catch
            {
            }

            // Levels below 24 also get a next-level panel at the top-left corner.
            if (int.Parse(this.Level) < 24)
            {
                Vector2 pos = Camera.main.ViewportToWorldPoint(new Vector3(0.0f, 1.0f, 0));
                Instantiate(this.NextLevelPanel, pos, Quaternion.Euler(new Vector3(0, 0, 0)));
            }            

            try
            {
                // The score is truncated to int for upload, and upload failures are swallowed.
                LeaderboardBehaviour.UploadScore(this.Level, (int)this.Score);
            }
            catch
            {
            }
        }
    }

    void lose()
    {
        if (Level != "MAIN MENU")
        {
            GameOverState = "lose";
            IsGameOver = true;
            showEnd();
            if (AdTracker.isTimeToShowAd())
            {
                StartAppAdShower.ShowFullScreenAd();
            }
        }
    }

    /// <summary>
    /// Keeps the highest level won, stored as text. With "5" saved, winning level 3 leaves it and
    /// winning level 7 stores "7"; with no key, the first win stores its own level.
    /// </summary>
    void updateUnlockLevel()
    {
        if (PlayerPrefs.HasKey("unlockLevel"))
        {
            int savedLev = int.Parse(PlayerPrefs.GetString("unlockLevel"));
            int theLevel = int.Parse(Level);

            if (theLevel > savedLev)
            {
                PlayerPrefs.SetString("unlockLevel", Level);
            }
        }
        else
        {
            PlayerPrefs.SetString("unlockLevel", Level);
        }
    }

    void setHighScore()
    {
        // The key is per level, "HIGHSCORE" plus Level. An absent key reads as 0, so any positive
        // score sets the first record.
        var highscore = PlayerPrefs.GetInt("HIGHSCORE" + Level);
        if (Score > highscore)
            PlayerPrefs.SetInt("HIGHSCORE" + Level, (int)Score); 
    }

    /// <summary>
    /// One bomb is earned every 25 kills. The counter climbs 1 to 24, the next kill sees 24, resets
    /// it to 0 and adds a bomb to the stock, and the cycle repeats.
    /// </summary>
    public void AddCandyBombKill()
    {
        int count = PlayerPrefs.GetInt("CandyBombKills", -99);
        if (count == -99)
        {
            PlayerPrefs.SetInt("CandyBombKills", 1);
        }
        else if (count >= 24)
        {
            PlayerPrefs.SetInt("CandyBombKills", 0);

            int candyBombs = PlayerPrefs.GetInt("CandyBombs", -99);
            if (candyBombs == -99)
            {
                PlayerPrefs.SetInt("CandyBombs", 1);
            }
            else
            {
                PlayerPrefs.SetInt("CandyBombs", candyBombs+1);
                CandyBombsEarned++;
            }
        }
        else
        {
            PlayerPrefs.SetInt("CandyBombKills", count + 1);
        }
        CandyBombKillsEarned++;
    }

    /// <summary>
    /// An absent stock is seeded with one bomb. While the stock is positive, a single bomb object
    /// is placed at bottom centre (viewport y 0.1), however many are stored.
    /// </summary>
    public void CheckCandyBombSpawn()
    {
        if (PlayerPrefs.GetInt("CandyBombs", -99) == -99)
        {
            PlayerPrefs.SetInt("CandyBombs", 1);
        }

        if (PlayerPrefs.GetInt("CandyBombs") > 0)
        {
            Vector2 pos = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.1f, 0));
            Instantiate(CandyBomb, pos, Quaternion.Euler(new Vector3(0, 0, 0)));
        }
    }

    public void ConsumeCandyBomb()
    {
        // An absent key is stored as 0; otherwise the stock drops by one with no lower bound.
        int candyBombs = PlayerPrefs.GetInt("CandyBombs", -99);
        if (candyBombs == -99)
        {
            PlayerPrefs.SetInt("CandyBombs", 0);
        }
        else
        {
            PlayerPrefs.SetInt("CandyBombs", candyBombs - 1);
        }

    }

    /// <summary>
    /// The game stays paused while popupCount is positive. With two popups open the count is 2;
    /// closing one leaves 1 and still paused, and closing the second reaches 0 and unpauses.
    /// </summary>
    public void AddPopup()
    {
        popupCount++;
        if (popupCount > 0)
        {
            Pause();
        }
        else
        {
            Unpause();
        }
    }

    public void RemovePopup()
    {
        popupCount--;
        if (popupCount > 0)
        {
            Pause();
        }
        else
        {
            Unpause();
        }
    }

    /// <summary>
    /// Tells the pause button, if one exists, to show its paused state, then freezes game time and
    /// audio.
    /// </summary>
    public void Pause()
    {
        if (instantiatedPauseButton != null) {
            instantiatedPauseButton.GetComponent<PauseButtonBevahiour>().Pause();
         }

        Time.timeScale = 0;
        AudioListener.pause = true;
        IsPaused = true;
    }

    public void Unpause()
    {
        if (instantiatedPauseButton != null)
        {
            instantiatedPauseButton.GetComponent<PauseButtonBevahiour>().UnPause();
        }

        Time.timeScale= 1;
        AudioListener.pause = false;
        IsPaused = false;
    }
}
