/*
 * Creates the objects each scene starts with: a loading transition with its tip panel, an
 * AudioManager with two button sound sources, a CharacterManagers list filled from config assets,
 * service, quit-popup and FPS objects. Sound separately adds a SoundController with an effects
 * container and a looping music source; HomeScene calls Build before Sound.
 */
using System;
using System.Collections.Generic;
using Dralaza.Optimize;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// What every scene file holds: the objects that live across scenes (each class's Awake keeps the
    /// first and destroys later copies) and the scene's own SoundController.
    /// </summary>
    internal static class Persistent
    {
        public static void Build()
        {
            BuildLoading();

            AudioManager audio = Kit.Add<AudioManager>("AudioManager");
            audio.buttonClickAudioSource = Kit.Source(audio.transform, "ButtonClick");
            audio.buttonClickSound = Kit.Clip("button_click");
            audio.buttonClickFocusAudioSource = Kit.Source(audio.transform, "ButtonFocus");
            audio.buttonClickForcusSound = Kit.Clip("button_focus");

            CharacterManagers characters = Kit.Add<CharacterManagers>("CharacterManagers");
            characters.listCharaters = new List<CharacterDataController>();
            // One entry per CharacterName value, in enum order; a value named X loads
            // Data/Characters/Config_X, and Kit.Asset throws if that asset is missing, stopping
            // the build at that character.
            foreach (CharacterName name in Enum.GetValues(typeof(CharacterName)))
            {
                characters.listCharaters.Add(new CharacterDataController { config = Kit.Asset<CharacterConfig>("Data/Characters/Config_" + name) });
            }

            Kit.Add<ServiceUltimate>("ServiceUltimate");
            Kit.Add<QuitPopUpController>("QuitPopUpController");
            // Unlike the other objects, the FPS display is added only when no active
            // FPSDisplayScript is found, so this code does not add a second one.
            if (UnityEngine.Object.FindObjectOfType<FPSDisplayScript>() == null)
            {
                Kit.Add<FPSDisplayScript>("FPSDisplay").textStyle = new GUIStyle();
            }
        }

        static void BuildLoading()
        {
            LoadingTransition loading = Kit.Add<LoadingTransition>("LoadingTransition");
            Canvas canvas = Kit.Canvas("LoadingCanvas", loading.transform);
            GameObject panel = Kit.Panel(canvas.transform, "UILoading");
            // LoadingTransition gets the panel's CanvasGroup rather than the panel itself.
            loading.uiLoading = panel.AddComponent<CanvasGroup>();
            Text tip = Kit.Text(panel.transform, "Tip");
            UITipShowController tips = panel.AddComponent<UITipShowController>();
            tips.text = tip;
            // A TipData asset missing from Resources throws here, as the character configs do.
            tips.tipData = Kit.Asset<TipData>("Data/TipData");
        }

        /// <summary>The scene's SoundController: effect sources go under the first container, music on the second.</summary>
        public static SoundController Sound(out Transform effects, out AudioSource music)
        {
            SoundController sound = Kit.Add<SoundController>("SoundController");
            effects = Kit.Obj("Effects", sound.transform).transform;
            music = Kit.Source(sound.transform, "Music");
            // Only the music source loops; effects go as children of the separate Effects object.
            music.loop = true;
            sound.soundEffectContainer = effects;
            sound.soundBackgroundContainer = music.transform;
            return sound;
        }
    }
}
