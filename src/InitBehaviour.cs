/*
 * Sets time to normal speed, then starts play services with automatic sign-in and loads ads with
 * their timer; each block swallows any exception so a failure in one does not stop the other.
 */
using UnityEngine;

public class InitBehaviour : MonoBehaviour {
    private bool launchAdShown;
	// Use this for initialization
	void Start () {
        Time.timeScale = 1f;
        try
        {
            PlayServicesWrapper.PlayServicesInit();
            PlayServicesWrapper.AutoAuthenticate();
        }
        catch{
        }
        try{
            StartAppAdShower.Load();
            AdTracker.StartTimer();
        }
        catch
        {
        }
	}
}
