/*
 * Switches the shop's tabs by toggling animator bools, marking the chosen tab button, and stopping
 * or resuming the character sound and camera motion. Tab 1 sets isBuyItem, tab 3 sets isUpgrade
 * and fills the upgrade panel, and tab 0 resumes the camera and hides the upgrade previews. The
 * gem table is driven separately through isBuyGem. Start opens tab 0, and any DONT_ENOUGHGEM event
 * opens the gem table while lastIndexTable remembers the tab to return to.
 */
using Dralaza.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class UIRootShop : MonoBehaviour
{
    public SmartButton[] shopButtons;
    public Animator rootAnimator;
    public UIUpgradeViewer uiUpgradeViewer;
    public GameObject uiInformationCharacterTutorial;
    public GameObject uiUpgradeCharacterTutorial;
    
    private CameraSlider cameraSlider;
    private UIInformationCharacter uiInformationCharacter;
    private ShopDataController shopDataController;
    private int lastIndexTable;

    private Action<Component, System.Object> OnReciveEventActiveIAPShop;

    private void Awake()
    {
        // Found once here, and Start and every later call rely on these objects being present in
        // the scene.
        shopDataController = FindObjectOfType<ShopDataController>();
        uiInformationCharacter = FindObjectOfType<UIInformationCharacter>();
        cameraSlider = FindObjectOfType<CameraSlider>();
    }

    private void Start()
    {
        ShopButtonClick(0);
    }

    private void OnEnable()
    {
        OnReciveEventActiveIAPShop = (sender, param) => { ActiveIAPTable(); };
        EventGameHandleExtension.RegisterListener(this, EventID.DONT_ENOUGHGEM, OnReciveEventActiveIAPShop);
    }

    private void OnDisable()
    {
        EventGameHandleExtension.UnRegistListener(EventID.DONT_ENOUGHGEM, OnReciveEventActiveIAPShop);
    }
    public void ShopButtonClick(int index)
    {
        for(int i = 0; i < shopButtons.Length; i++)
        {
            shopButtons[i].ActiveButton();
        }

        // The guard lets an index past the buttons still switch panels without marking a button.
        if(index < shopButtons.Length)
            shopButtons[index].DeactiveButton();

        // Recorded before switching so CloseGemShop can restore this tab.
        lastIndexTable = index;
        SetTransitonShowTable(index);
        switch (index)
        {
            case 0:
                AudioManager.Instance.ShopSound.ResumeSoundCharacter();
                cameraSlider.ResumeMoveCamera();
                uiInformationCharacter.HideUpgradeValue();
                break;
            case 1:
                AudioManager.Instance.ShopSound.StopSoundCharacter();
                AudioManager.Instance.ShopSound.PlaySoundPanelAppear();
                cameraSlider.StopMoveCamera();
                break;
            case 3:
                AudioManager.Instance.ShopSound.StopSoundCharacter();
                AudioManager.Instance.ShopSound.PlaySoundPanelAppear();
                cameraSlider.StopMoveCamera();
                ShowUpgradeTable();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Leaves lastIndexTable unchanged, so closing the gem table returns to the tab that was open.
    /// Button 2 is marked as the active tab.
    /// </summary>
    public void ActiveIAPTable()
    {
        AudioManager.Instance.ShopSound.StopSoundCharacter();
        AudioManager.Instance.ShopSound.PlaySoundPanelAppear();
        cameraSlider.StopMoveCamera();
        for (int i = 0; i < shopButtons.Length; i++)
        {
            shopButtons[i].ActiveButton();
        }
        shopButtons[2].DeactiveButton();
        rootAnimator.SetBool("isBuyGem", true);
    }

    public void LoadToGamePlay()
    {
        LoadingExtension.LoadSycLevel("Scn_Gameplay", 4);
        shopDataController.SetLastCharacterPlay();
        GameManager.Instance.CallLoadToGamePlay();
    }

    public void BackToHome()
    {
        SceneManager.LoadScene("Scn_Home");
        FadeTransition.LoadLevel(0.1f, Color.black);
    }

    public void CloseGemShop()
    {
        rootAnimator.SetBool("isBuyGem", false);
        // Replays the stored tab, which also resets isUpgrade and isBuyItem to that tab's values.
        ShopButtonClick(lastIndexTable);
        if(lastIndexTable == 0)
        {
            shopButtons[0].DeactiveButton();
        }
    }

    public void OpenTutorialInforCharacter()
    {
        uiInformationCharacterTutorial.SetActive(true);
    }

    public void CloseTutorialInforCharacter()
    {
        uiInformationCharacterTutorial.SetActive(false);
    }

    public void OpenTutorialUpgradeCharacter()
    {
        uiUpgradeCharacterTutorial.SetActive(true);
    }

    public void CloseTutorialUpgradeCharacter()
    {
        uiUpgradeCharacterTutorial.SetActive(false);
    }
    private void ShowUpgradeTable()
    {
        uiInformationCharacter.ShowUpgradeValue();
        // Passes the shop config of the character currently chosen in ShopDataController.
        uiUpgradeViewer.IntialVieweInfor(shopDataController.currentCharacterSelected);
    }
    /// <summary>
    /// Both bools are set on every call, so choosing any tab clears the other panel's bool, and
    /// index 0 or 2 clears both.
    /// </summary>
    private void SetTransitonShowTable(int index)
    {
        rootAnimator.SetBool("isUpgrade", index == 3 ? true : false);
        rootAnimator.SetBool("isBuyItem", index == 1 ? true : false);
    }
}
