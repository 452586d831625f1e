/*
 * Counts frames in windows of a little over one second of unscaled time and draws the previous
 * window's count as a label. DontDestroyOnLoad keeps the counter alive across scene loads.
 */
using UnityEngine;

namespace Dralaza.Optimize{
	public class FPSDisplayScript : MonoBehaviour {

		float windowStartTime;
		public int fps;
		public int lastFPS;
		public GUIStyle textStyle;

		// Use this for initialization
		void Start () {
			windowStartTime = Time.unscaledTime;
			DontDestroyOnLoad (this);
		}
		void Update () {
			if (Time.unscaledTime - windowStartTime <= 1) {		
				fps++;
			} else {
				lastFPS = fps + 1;
				windowStartTime = Time.unscaledTime;
				fps = 0;
			}
		}
		void OnGUI(){
			GUI.Label(new Rect(450,5,30,30),""+lastFPS,textStyle);
		}
	}
}
