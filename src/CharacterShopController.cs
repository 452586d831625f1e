/*
 * Lays out the shop characters in a row and keeps which one is focused. Start spawns one object
 * per config at fixedDistance spacing and hands the count and saved index to CameraSlider. While
 * dragging, the slider calls ScaleWhenTouch and FocusWhenTouch to blend sizes between
 * indexSelected and the neighbour in prepareIndexSelected. On release, FocusWhenRelease commits
 * the index, loads its data through ShopDataController, recolours the light and fog particles and
 * switches which character animator is selected.
 */
using System.Collections.Generic;
using UnityEngine;


public class CharacterShopController : MonoBehaviour
{
    public Transform characterContainer;
    public CameraSlider cameraSlider;
    public ParticleSystem lightFx;
    public ParticleSystem fogFx;
    public Color colorActive;
    public Color colorDeactive;
    /// <summary>
    /// Scale of unfocused characters; the focused one is 1, and dragging blends between the two.
    /// </summary>
    public float scaleFactor = 0.75f;
    /// <summary>
    /// Alpha values are divided by 256 when applied, e.g. 150 gives about 0.59 and 30 about 0.12.
    /// </summary>
    public float valueAlphaActive = 150;
    public float valueAlphaFaded = 30;

    /// <summary>
    /// Both properties index the list directly, so they throw until the list holds that index.
    /// </summary>
    public Transform CurrentFocus { get { return charactersShop[indexSelected]; } }
    public Transform PrepareFocus { get { return charactersShop[prepareIndexSelected]; } }

    List<Transform> charactersShop;
    UICharacterShop uiCharacterShop;
    CharacterShopAnimator characterSeleted;
    int indexSelected;
    /// <summary>
    /// Neighbour the current drag is heading toward; it equals indexSelected when no neighbour is
    /// chosen.
    /// </summary>
    int prepareIndexSelected;
    /// <summary>
    /// Starts at -1 so the first FocusWhenRelease always refreshes the shop UI.
    /// </summary>
    int lastSelected = -1;
    ShopDataController shopDataController;


    void Awake()
    {
        shopDataController = FindObjectOfType<ShopDataController>();
        uiCharacterShop = FindObjectOfType<UICharacterShop>();
        charactersShop = new List<Transform>();
    }

    // Use this for initialization
    void Start()
    {
        // Characters must exist before the slider is set up, since IntialSlider takes their count
        // for its bound.
        InitialCharacterSlider();
        cameraSlider.IntialSlider(charactersShop.Count, indexSelected);
    }

    public void InitialCharacterSlider()
    {
        List<CharacterShopConfig> dataShops = shopDataController.GetCharacterConfig();
        for (int i = 0; i < dataShops.Count; i++)
        {
            // Each object sits at local x = fixedDistance * i, the same slots CameraSlider moves
            // over, and starts at scaleFactor.
            GameObject characterShop = SmartPool.Spawn(dataShops[i].characterSelectPrefab, characterContainer.position, Quaternion.identity);
            characterShop.transform.SetParent(characterContainer);
            characterShop.transform.localPosition = new Vector3(cameraSlider.fixedDistance * i, 0, 0);
            characterShop.transform.localScale = new Vector3(scaleFactor, scaleFactor, 1);
            charactersShop.Add(characterShop.transform);
        }

        // The saved index must be less than the character count, or the next line throws.
        indexSelected = shopDataController.IntialSelectCharacter();
        charactersShop[indexSelected].localScale = new Vector3(1, 1, 1);

        FocusWhenRelease(indexSelected);
    }

    /// <summary>
    /// Called when a drag crosses a full slot: shrinks the old focus and promotes the prepared
    /// neighbour to full size.
    /// </summary>
    public void FocusWhenTouch()
    {   
        CurrentFocus.localScale = new Vector3(scaleFactor, scaleFactor, 1);
        indexSelected = prepareIndexSelected;
        CurrentFocus.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Commits a focus on release or at start. It resets the drag neighbour to the same index and
    /// selects the character's data before the UI reads it, then updates effects and the animator.
    /// </summary>
    public void FocusWhenRelease(int currentIndex)
    {
        // when the touch end need load information of character
        indexSelected = currentIndex;
        prepareIndexSelected = currentIndex;
        shopDataController.SelectCharacter(currentIndex);
        bool isUnlock = shopDataController.CheckCharacterUnlock(currentIndex);
        InitialEffectAnimationCharacter(isUnlock);

        // animation character
        if (currentIndex != lastSelected) {
            // Buttons and texts refresh only when the index changes, so snapping back to the same
            // character skips the refresh.
            lastSelected = currentIndex;
            uiCharacterShop.SelectCharacter(isUnlock);
        }
    }

    /// <summary>
    /// Called after a purchase: sets the light to colorActive at the active alpha, restores the fog
    /// alpha, and starts the focused character's activated animation.
    /// </summary>
    public void CharacterUnlocked () {
        ParticleSystem.MainModule _lightModule = lightFx.main;
        _lightModule.startColor = colorActive;
        _lightModule.startColor = new Color(_lightModule.startColor.color.r, _lightModule.startColor.color.g, _lightModule.startColor.color.b, valueAlphaActive/256f);

        ParticleSystem.MainModule _fogModule = fogFx.main;
        _fogModule.startColor = new Color(_fogModule.startColor.color.r, _fogModule.startColor.color.g, _fogModule.startColor.color.b, valueAlphaActive/256f);

        characterSeleted = CurrentFocus.GetComponentInChildren<CharacterShopAnimator>();
        characterSeleted.SeletectedActivated();
    }


    public Transform GetCharacterInList(int index)
    {
        if (index >= 0 && index < charactersShop.Count)
        {
            return charactersShop[index];
        }

        return null;
    }

    /// <summary>
    /// distance is camera x minus the drag start. Outside a ±0.02 dead zone, its sign picks the
    /// neighbour (negative means the left one), but only if that neighbour exists. Switching
    /// direction resets the old neighbour to scaleFactor. Sizes then blend linearly: at spacing 4
    /// and scaleFactor 0.75, an offset of 2 gives the focus 1 − 0.5 × 0.25 = 0.875 and the
    /// neighbour 0.75 + 0.125 = 0.875.
    /// </summary>
    public void ScaleWhenTouch(float distance)
    {
        // The particles fade to the faded alpha for the whole drag; FocusWhenRelease sets them
        // back to the active alpha.
        ParticleSystem.MainModule _lightModule = lightFx.main;
        _lightModule.startColor =  new Color(_lightModule.startColor.color.r, _lightModule.startColor.color.g, _lightModule.startColor.color.b, valueAlphaFaded/256f);

        ParticleSystem.MainModule _fogModule = fogFx.main;
        _fogModule.startColor = new Color(_fogModule.startColor.color.r, _fogModule.startColor.color.g, _fogModule.startColor.color.b, valueAlphaFaded/256f);

        if (distance < -0.02f && indexSelected > 0)
        {
            if (prepareIndexSelected == indexSelected + 1)
            {
                PrepareFocus.localScale = new Vector3(scaleFactor, scaleFactor, 1);
            }

            prepareIndexSelected = indexSelected - 1;
        }
        else if (distance > 0.02f && indexSelected < charactersShop.Count - 1)
        {
            if (prepareIndexSelected == indexSelected - 1)
            {
                PrepareFocus.localScale = new Vector3(scaleFactor, scaleFactor, 1);
            }
            prepareIndexSelected = indexSelected + 1;
        }

        // check case first or last sprite can't scale
       if (indexSelected == prepareIndexSelected)
        {
            if (indexSelected == 0 || indexSelected == charactersShop.Count - 1)
            {
                return;
            }
        }



        distance = Mathf.Abs(distance);

        float localScale = 1f - (distance / cameraSlider.fixedDistance) * (1f - scaleFactor);
        CurrentFocus.localScale = new Vector3(localScale, localScale, 1);

        // With no neighbour chosen, only the focus shrinks.
        if (indexSelected == prepareIndexSelected)
        {
            return;
        }

        localScale = scaleFactor + (distance / cameraSlider.fixedDistance) * (1f - scaleFactor);
        PrepareFocus.localScale = new Vector3(localScale, localScale, 1);
    }

    /// <summary>
    /// Colours the light by unlock state and sets both effects to the active alpha. It then moves
    /// selection to the focused character's animator, using the activated form only when unlocked.
    /// The animator is found among the focused object's children and compared by its parent, so it
    /// is expected on a direct child; when the selected animator already belongs to the focus,
    /// nothing changes.
    /// </summary>
    void InitialEffectAnimationCharacter(bool isActive) {
        ParticleSystem.MainModule _lightModule = lightFx.main;
        _lightModule.startColor = isActive == true ? colorActive : colorDeactive;
        _lightModule.startColor = new Color(_lightModule.startColor.color.r, _lightModule.startColor.color.g, _lightModule.startColor.color.b, valueAlphaActive/256f);


        ParticleSystem.MainModule _fogModule = fogFx.main;
        _fogModule.startColor = new Color(_fogModule.startColor.color.r, _fogModule.startColor.color.g, _fogModule.startColor.color.b, valueAlphaActive/256f);

        if (characterSeleted != null)
        {
            if (characterSeleted.transform.parent.gameObject != CurrentFocus.gameObject)
            {
                characterSeleted.Deselected();
                characterSeleted = CurrentFocus.GetComponentInChildren<CharacterShopAnimator>();
                if (isActive == false) {
                    characterSeleted.Selected();
                } else {
                    characterSeleted.SeletectedActivated();
                }
            }
        }
        else
        {
            characterSeleted = CurrentFocus.GetComponentInChildren<CharacterShopAnimator>();
            if (isActive == false) {
                    characterSeleted.Selected();
                } else {
                    characterSeleted.SeletectedActivated();
                }
        }
    }
}
