/*
 * Lazily creates one manager component through SingletonManager. Writes to Time.timeScale go
 * through only while its isPlaying flag, which starts true, is set; reads pass straight through.
 */
using UnityEngine;

namespace Dralaza
{
	public class TimeScaleManager : MonoBehaviour {

		static TimeScaleManager instance;

		public static TimeScaleManager Instance
		{
			get {
				if (!instance) {
					instance = SingletonManager.AddComponent<TimeScaleManager> ();
				}
				return instance;
			}
		}

		bool isPlaying = true;

		float reserveTime;

		public static float TimeScale
		{
			get { return Time.timeScale; }
			set { if (Instance.isPlaying) Time.timeScale = value; }
		}
	}
}
