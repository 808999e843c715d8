/*
 * Rate-limits ads: isTimeToShowAd answers true on its first call, then only after WaitPeriod
 * seconds have passed since the last true answer, restarting the shared static stopwatch each
 * time.
 */
using UnityEngine;
public class AdTracker : MonoBehaviour {
	static System.Diagnostics.Stopwatch timer = new System.Diagnostics.Stopwatch();
	static int WaitPeriod = 120;
	public static bool StartAppAdLoaded = false;
	static bool adHasBeenShown = false;

	public static void StartTimer(){
		if (!timer.IsRunning){timer.Start();}
	}

	public static bool isTimeToShowAd() {
		if ((timer.Elapsed.TotalSeconds >= WaitPeriod) || (adHasBeenShown == false)){
			adHasBeenShown = true;
			timer.Reset();
			timer.Start();
			return true;
		}else{
			return false;
		} 
	}
}
