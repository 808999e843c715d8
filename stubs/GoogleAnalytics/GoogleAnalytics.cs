// Stand-in for the Google Analytics plug-in: a screen is printed, not sent.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics instance;

    void Awake()
    {
        instance = this;
    }

    public void LogScreen(string title) => Debug.Log("Analytics: screen " + title);
}
