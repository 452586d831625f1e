/*
 * Holds screenshot settings in an asset that is loaded the first time Init is read and then cached
 * in a static field. The settings are an on/off flag, a capture key, a single screen entry and a
 * list of device sizes. The constructor's defaults are inactive, Space as the key and three
 * enabled sizes, and values serialized in a saved asset replace them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Ultimate
{
    [System.Serializable]
    public class ScreenShotItem
    {
        public bool active;
        public string device;
        public int width;
        public int height;
    }

    [System.Serializable]
    public class ScreenShotScriptable : ScriptableObject
    {
        static ScreenShotScriptable screenShotScriptable;
        public bool Active;
        public bool showScreenShot;
        public KeyCode keyTakeScreenShot;

        public ScreenShotItem screen;

        public List<ScreenShotItem> ScreenShotList = new List<ScreenShotItem>();

        public ScreenShotScriptable()
        {
            Active = false;
            showScreenShot = false;
            keyTakeScreenShot = KeyCode.Space;
            ScreenShotList = new List<ScreenShotItem>()
            {
                new ScreenShotItem ()
                {
                    // The first entry is wider than it is tall, while the other two are taller
                    // than they are wide, for example 1242 by 2208.
                    active = true,device = "Full HD",
                    width = 1920, height = 1080
                },
                new ScreenShotItem()
                {
                    active = true, device = "iPhone_Plus",
                    width = 1242, height = 2208
                },
                new ScreenShotItem()
                {
                    active = true, device = "iPad_Pro",
                    width = 2048, height = 2732
                }
            };
        }


        public static ScreenShotScriptable Init
        {
            get
            {
                // A failed load leaves the field null, so every later read retries the load.
                if (screenShotScriptable == null)
                {
                    screenShotScriptable = Ultility.LoadScriptableObject<ScreenShotScriptable>("ScreenShotScriptable");
                }
                return screenShotScriptable;
            }
        }
    }
}
