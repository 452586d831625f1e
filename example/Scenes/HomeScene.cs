/*
 * Builds the home scene in code: first the shared cross-scene objects and a SoundController, then
 * a camera and a canvas whose buttons call a UIHomeRoot. A hidden settings panel, driven by a
 * UISettingController, holds three checkboxes and buttons that open Guide and About info panels,
 * each with its own close button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>Scn_Home: the title screen with Start, Rate, Facebook and the settings panel.</summary>
    public static class HomeScene
    {
        public static void Build()
        {
            Persistent.Build();
            // The effects container and music source this returns are discarded here; only their
            // creation under the SoundController matters.
            Persistent.Sound(out _, out _);
            // The MainCamera tag is what lets Camera.main find this camera.
            Kit.Add<Camera>("Main Camera").tag = "MainCamera";

            Canvas canvas = Kit.Canvas("HomeCanvas");
            UIHomeRoot home = canvas.gameObject.AddComponent<UIHomeRoot>();
            Kit.Button(canvas.transform, "Start", home.StartButtonClick);
            Kit.Button(canvas.transform, "Rate", home.Rate);
            Kit.Button(canvas.transform, "Facebook", home.FacebookButton);
            Kit.Button(canvas.transform, "Settings", home.SetttingButton);

            // Kit.Panel creates the panel inactive, so settings stay hidden until something
            // activates home.uiSetting.
            GameObject panel = Kit.Panel(canvas.transform, "UISetting");
            home.uiSetting = panel;
            UISettingController setting = panel.AddComponent<UISettingController>();
            setting.tutorialButton = Checkbox(panel.transform, "Tutorial", setting.SwitchTutorial);
            setting.soundBackgroundButton = Checkbox(panel.transform, "SoundBackground", setting.SwitchSoundBackground);
            setting.soundfxButton = Checkbox(panel.transform, "SoundFx", setting.SwitchSoundFx);
            Kit.Button(panel.transform, "Guide", setting.ShowGuide);
            Kit.Button(panel.transform, "About", setting.ShowAbout);
            // The lambda captures this panel, so the button hides the settings panel it sits on.
            Kit.Button(panel.transform, "CloseSetting", () => panel.SetActive(false));
            // Both info panels are parented to the canvas, not to the settings panel, so closing
            // settings does not hide an open guide or about panel.
            setting.uiGuide = InfoPanel(canvas.transform, "UIGuide", "Tap LEFT or RIGHT to attack the zombies on that side. Kill them for coins and gems.");
            setting.uiAbout = InfoPanel(canvas.transform, "UIAbout", "A 2D zombie shooter.");
        }

        /// <summary>A settings checkbox: the SmartButton shows on/off, the Button's onClick flips the setting.</summary>
        static SmartButton Checkbox(Transform parent, string name, UnityEngine.Events.UnityAction onClick)
        {
            Button button = Kit.Button(parent, name, onClick);
            SmartButton check = button.gameObject.AddComponent<SmartButton>();
            check.activeSprite = Kit.Sprite("checkbox_on");
            check.deactiveSprite = Kit.Sprite("checkbox_off");
            // Kit.Button puts an Image on the button object, so targetSprite is that Image; it
            // adds no Animator or EventTrigger, so those lookups find one only if one is added
            // elsewhere.
            check.targetSprite = button.GetComponent<Image>();
            check.anim = button.GetComponent<Animator>();
            check.eventTrigger = button.GetComponent<UnityEngine.EventSystems.EventTrigger>();
            return check;
        }

        static GameObject InfoPanel(Transform parent, string name, string text)
        {
            GameObject panel = Kit.Panel(parent, name);
            Kit.Text(panel.transform, name + "Text", text);
            // The close button name drops the first two characters of the panel name, e.g. UIGuide
            // gives CloseGuide and UIAbout gives CloseAbout; a name shorter than two characters
            // makes Substring throw.
            Kit.Button(panel.transform, "Close" + name.Substring(2), () => panel.SetActive(false));
            return panel;
        }
    }
}
