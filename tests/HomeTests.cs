/*
 * Drives the home screen through GameTest's typed taps, key presses and dialog answers, then
 * checks the screen text, saved PlayerPrefs keys, captured output, time scale and live Unity
 * objects. xUnit builds a new instance for each test, so every test gets its own boot and
 * temporary data folder, and Dispose resets the host afterwards. The settings tests first add an
 * effect AudioSource under the SoundController, so the mute checks also cover a source inside the
 * effect container. The link tests compare the output against the first entry of
 * LinkScriptable.Init.LinkList.
 */
using System.Text.RegularExpressions;
using Dralaza.UI;
using Ultimate;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    public class HomeTests : GameTest
    {
        [Fact]
        public void StartLoadsTheShopUnderTheFade()
        {
            Run("tap Start");
            // The shop scene is already reported with no wait at all, while the fade object still
            // exists; one second of waiting then removes the fade.
            Assert.StartsWith("Scene Scn_Shop", Screen());
            Assert.True(Object.FindObjectOfType<FadeTransition>() != null);
            Run("wait 1");
            Assert.True(Object.FindObjectOfType<FadeTransition>() == null);
        }

        [Fact]
        public void SettingsSwitchOffMuteAndOpenThePanels()
        {
            // Without this source, the mute check at the end would cover only the sources the
            // scene already has.
            AddEffectSource();
            Run("tap Settings", "tap Tutorial", "tap SoundBackground", "tap SoundFx", "tap Guide", "tap About");
            Assert.True(PlayerPrefs.HasKey("DisablePopUpTutorial"));
            Assert.True(PlayerPrefs.HasKey("SoundBackgroundDisable"));
            Assert.True(PlayerPrefs.HasKey("SoundEffectDisable"));
            string screen = Screen();
            Assert.Contains("Button Tutorial [checkbox_off]", screen);
            Assert.Contains("Button SoundBackground [checkbox_off]", screen);
            Assert.Contains("Button SoundFx [checkbox_off]", screen);
            Assert.Contains("Text UIGuideText:", screen);
            Assert.Contains("Text UIAboutText:", screen);
            Assert.All(Object.FindObjectsOfType<AudioSource>(), source => Assert.True(source.mute, source.name));
        }

        /// <summary>The second tap takes the other branch: the keys go, the sources and checkboxes come back on.</summary>
        [Fact]
        public void SettingsSwitchBackOn()
        {
            AddEffectSource();
            // Each toggle is tapped twice in a row, so every key is written and then removed
            // again.
            Run("tap Settings", "tap Tutorial", "tap Tutorial", "tap SoundBackground", "tap SoundBackground", "tap SoundFx", "tap SoundFx");
            Assert.False(PlayerPrefs.HasKey("DisablePopUpTutorial"));
            Assert.False(PlayerPrefs.HasKey("SoundBackgroundDisable"));
            Assert.False(PlayerPrefs.HasKey("SoundEffectDisable"));
            string screen = Screen();
            Assert.Contains("Button Tutorial [checkbox_on]", screen);
            Assert.Contains("Button SoundBackground [checkbox_on]", screen);
            Assert.Contains("Button SoundFx [checkbox_on]", screen);
            Assert.All(Object.FindObjectsOfType<AudioSource>(), source => Assert.False(source.mute, source.name));
        }

        /// <summary>An effect source under the scene's SoundController, as the gameplay and shop sound banks put theirs.</summary>
        static void AddEffectSource()
        {
            AudioSource effect = new GameObject("Effect").AddComponent<AudioSource>();
            // Passing false keeps the new object's local position rather than its world position
            // under the container.
            effect.transform.SetParent(Object.FindObjectOfType<SoundController>().soundEffectContainer, false);
        }

        [Fact]
        public void RateOpensTheStorePage()
        {
            Run("tap Rate");
            Assert.Contains("Application.OpenURL: " + LinkScriptable.Init.LinkList[0].android, Output.ToString());
        }

        /// <summary>The second share finds the SDK already initialised.</summary>
        [Fact]
        public void FacebookSharesTheGameLink()
        {
            Run("tap Facebook", "tap Facebook");
            // A count of exactly two shows that the second tap shares again, not only the first.
            Assert.Equal(2, Regex.Matches(Output.ToString(), Regex.Escape("Facebook: share " + LinkScriptable.Init.LinkList[0].android)).Count);
        }

        [Fact]
        public void EscapeAsksNoResumesYesQuits()
        {
            Run("key Escape");
            Assert.Contains("Dialog: Warning", Output.ToString());
            // The warning dialog pauses by setting the time scale to 0; answering "no" then puts
            // it back to 1.
            Assert.Equal(0f, Time.timeScale);
            Run("dialog no");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(EngineHost.QuitRequested);
            Run("key Escape", "dialog yes");
            Assert.True(EngineHost.QuitRequested);
        }

        /// <summary>A pause set elsewhere stays after "no", and Escape opens no second dialog while one is open.</summary>
        [Fact]
        public void EscapeKeepsAnEarlierPauseAndAsksOnce()
        {
            Time.timeScale = 0f;
            Run("key Escape", "key Escape");
            // Assert.Single fails if the second Escape opened another warning dialog.
            Assert.Single(Regex.Matches(Output.ToString(), "Dialog: Warning"));
            Run("dialog no");
            // Time stays at 0 because it was already 0 before Escape was pressed.
            Assert.Equal(0f, Time.timeScale);
        }

        /// <summary>The overlay outlives the scene load; its second stays a second of frames across it.</summary>
        [Fact]
        public void FpsLabelShowsTheFrameRate()
        {
            // The overlay runs 3.5 s on the home screen and 5 s after the scene load, so the label
            // must survive the load.
            Run("wait 3.5", "tap Start", "wait 5");
            Assert.StartsWith("Scene Scn_Shop", Screen());
            Match label = Regex.Match(Screen(), @"Label (\d+)");
            Assert.True(label.Success);
            // The range 29 to 31 allows one frame either side of 30 frames a second.
            Assert.InRange(int.Parse(label.Groups[1].Value), 29, 31);
        }
    }
}
