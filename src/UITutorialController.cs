/*
 * Runs the in-game tutorial. When GameManager reports it active, Start waits 5 seconds, pauses
 * time and asks whether to play. ButtonClick routes the answers by currentStage, either through
 * ask-again and final popups or, on yes, to a subscription to SHOW_TUTORIAL. Each event may then
 * start a phase coroutine of numbered steps. ShowTutorial pauses time, drives the Animator, lifts
 * one UI element and advances the count. ClosePopUpShowTutorial puts the element back and either
 * resumes play or chains the next step.
 */
using Dralaza.UI;
using UnityEngine;
using UnityEngine.UI;

public class UITutorialController : MonoBehaviour
{
    public enum StagePopUpTutorial
    {
        FirstStagePopUp,
        SecondStagePopUp,
        FinalStagePopup,
        ActiveTutorial
    }

    public Popup popUpAskTutorialMode;

    public Popup popUpAskShowAgain;

    public Popup popUpClose;

    public Text textTutorial;

    public string[] arrayTexts;

    public Transform levelUpBoard;

    public Transform healthBar;

    public Transform staminaBar;

    public Transform skillBar;

    public Button skillButton;

    public Transform upgradeAbilitiesbar;

    public Button[] upgradeAbilitiesButtons;

    public Transform hpPotionBar;

    public Transform stPotionBar;

    /// <summary>
    /// Element currently moved under this object by ShowTutorial; null when none is moved.
    /// </summary>
    private Transform currentChangeOrder;

    private Transform cachedParentTranform;

    private Animator anim;

    private StagePopUpTutorial currentStage;

    // Global Event
    private System.Action<Component, object>
        OnReciveEventShowTutorial;

    /// <summary>
    /// Number of steps shown so far, which is also the index of the next step. It selects the
    /// Animator Order value, the text entry and every step-specific case.
    /// </summary>
    private int currentIndexShow = 0;

    private void Awake()
    {
        anim = GetComponent<Animator>();
    }

    private void Start()
    {
        if (GameManager.Instance.IsTutorialActive())
        {
            StartCoroutine(CoroutineDelayIntialShowTutorial());
        }
    }

    private void OnDisable()
    {
        if (OnReciveEventShowTutorial != null)
        {
            EventGameHandleExtension.UnRegistListener(EventID.SHOW_TUTORIAL,
                OnReciveEventShowTutorial);
        }
    }

    private System.Collections.IEnumerator CoroutineDelayIntialShowTutorial()
    {
        // This delay counts scaled time, so it advances only while Time.timeScale is above zero.
        yield return new WaitForSeconds(5f);
        InitialTutorial();
    }

    private void InitialTutorial()
    {
        ShowFirstStageTutorial();
    }

    private void ShowFirstStageTutorial()
    {
        currentStage = StagePopUpTutorial.FirstStagePopUp;
        Time.timeScale = 0;
        popUpAskTutorialMode.gameObject.SetActive(true);
    }

    private void ActiveTutorial()
    {
        FindObjectOfType<LevelUpManager>().ActiveLeveUpTutorial();
        GameManager.Instance.ResumeGame();
        popUpAskTutorialMode.Close();
        currentStage = StagePopUpTutorial.ActiveTutorial;

        // Stored so OnDisable can unregister the same delegate. Every SHOW_TUTORIAL event then
        // goes through TutorialProcess.
        OnReciveEventShowTutorial = (sender, param) =>
        {
            TutorialProcess();
        };

        EventGameHandleExtension.RegisterListener(this,
            EventID.SHOW_TUTORIAL,
            OnReciveEventShowTutorial);
    }

    private void ShowSecondStageTutorial()
    {
        popUpAskTutorialMode.Close();

        currentStage = StagePopUpTutorial
            .SecondStagePopUp;

        popUpAskShowAgain.gameObject.SetActive(true);
    }

    private void DeactiveShowTutorialAgain()
    {
        popUpAskShowAgain.Close();
        GameManager.Instance.ResumeGame();
    }

    private void ShowCloseTutorial()
    {
        GameManager.Instance.DiactiveShowTutorial();
        popUpAskShowAgain.Close();
        currentStage = StagePopUpTutorial
            .FinalStagePopup;
        popUpClose.gameObject.SetActive(true);
    }

    private void TutorialProcess()
    {
        // An event starts a phase only when 0, 3 or 9 steps have been shown; at any other count it
        // does nothing.
        switch (currentIndexShow)
        {
            case 0:
                StartCoroutine(TutorialPhase01());
                break;
            case 3:
                StartCoroutine(TutorialPhase02());
                break;
            case 9:
                StartCoroutine(TutorialPhase03());
                break;
        }
    }

    /// <summary>
    /// Because ShowTutorial sets the time scale to 0, the scaled 3-second gap counts only after
    /// play resumes.
    /// </summary>
    private System.Collections.IEnumerator TutorialPhase01()
    {
        yield return new WaitForSeconds(.1f);
        ShowTutorial();
        yield return new WaitForSeconds(3f);
        ShowTutorial();
    }

    private System.Collections.IEnumerator TutorialPhase02()
    {
        yield return Dralaza.Utility.WaitForRealSeconds(1f);
        ShowTutorial();
        yield return new WaitForSeconds(3f);
        ShowTutorial();
    }

    /// <summary>
    /// Calls ShowTutorial four times, which shows steps 9 to 12 when it starts at count 9.
    /// </summary>
    private System.Collections.IEnumerator TutorialPhase03()
    {
        yield return Dralaza.Utility.WaitForRealSeconds(1f);
        ShowTutorial();

        yield return new WaitForSeconds(1f);
        ShowTutorial();

        yield return new WaitForSeconds(5f);
        ShowTutorial();

        yield return new WaitForSeconds(5f);
        ShowTutorial();
    }

    private void ShowTutorial()
    {
        // Every step pauses scaled time; closing resumes it only for some counts.
        Time.timeScale = 0;
        anim.SetBool("isOpen", true);
        anim.SetInteger("Order", currentIndexShow);

        // Chooses the element to highlight. Counts with no case leave currentChangeOrder
        // unchanged.
        switch (currentIndexShow)
        {
            case 3:
            case 4:
            case 9:
                currentChangeOrder = levelUpBoard;
                break;
            case 5:
                currentChangeOrder = healthBar;
                break;
            case 6:
                currentChangeOrder = hpPotionBar;
                break;
            case 7:
                currentChangeOrder = staminaBar;
                break;
            case 8:
                currentChangeOrder = stPotionBar;
                break;
            case 10:
                currentChangeOrder = skillBar;
                // On step 10 the highlighted skill button closes the step itself; on step 11 each
                // upgrade button does.
                skillButton.onClick.AddListener(
                    ClosePopUpShowTutorial);
                break;
            case 11:
                currentChangeOrder = upgradeAbilitiesbar;
                for (int i = 0;
                    i < upgradeAbilitiesButtons.Length;
                    i++)
                {
                    upgradeAbilitiesButtons[i].onClick
                        .AddListener(ClosePopUpShowTutorial);
                }

                break;
        }

        if (currentChangeOrder != null)
        {
            cachedParentTranform = currentChangeOrder.parent;
            // At sibling index 1 the element renders after this object's first child and before
            // any later children.
            currentChangeOrder.SetParent(transform);
            currentChangeOrder.SetSiblingIndex(1);
        }

        // arrayTexts needs an entry for every step reached, which is 13 for steps 0 to 12.
        textTutorial.text = arrayTexts[currentIndexShow];

        // Incremented last, so ClosePopUpShowTutorial sees a count that includes the step being
        // closed.
        currentIndexShow++;
    }

    private void ClosePopUpShowTutorial()
    {
        if (currentChangeOrder != null)
        {
            // Goes back to sibling index 1 of its cached parent, which may differ from its earlier
            // index.
            currentChangeOrder.SetParent(cachedParentTranform);
            currentChangeOrder.SetSiblingIndex(1);
            currentChangeOrder = null;
        }

        anim.SetBool("isOpen", false);

        // Resume game if not in tutorial tutorial phase
        if (currentIndexShow != 2 &&
            currentIndexShow != 4 &&
            currentIndexShow != 6 &&
            currentIndexShow != 7 &&
            currentIndexShow != 8 &&
            currentIndexShow != 5 &&
            currentIndexShow != 10)
        {
            GameManager.Instance.ResumeGame();
        }

        // After counts 2, 4, 6, 7 and 8 the next step opens automatically with time still paused.
        // After counts 5 and 10 play stays paused and nothing opens from here.
        if (currentIndexShow == 2 ||
            currentIndexShow == 4 ||
            currentIndexShow == 6 ||
            currentIndexShow == 7 ||
            currentIndexShow == 8)
        {
            StartCoroutine(CoroutineDelayShowTutorial());
        }

        // Listener cleanup keys on the count after the step: 11 follows step 10 (skill button) and
        // 12 follows step 11 (upgrade buttons).
        switch (currentIndexShow)
        {
            case 11:
                skillButton.onClick.RemoveListener(
                    ClosePopUpShowTutorial);
                break;
            case 12:
                currentChangeOrder = upgradeAbilitiesbar;
                for (int i = 0;
                    i < upgradeAbilitiesButtons.Length;
                    i++)
                {
                    upgradeAbilitiesButtons[i].onClick
                        .RemoveListener(ClosePopUpShowTutorial);
                }

                break;
        }
    }

    /// <summary>
    /// Called by the popup buttons. First popup: yes starts the tutorial, no asks about showing it
    /// again. Second popup: yes closes and resumes, no calls DiactiveShowTutorial and opens the
    /// final popup.
    /// </summary>
    public void ButtonClick(bool isYes)
    {
        switch (currentStage)
        {
            case StagePopUpTutorial
            .FirstStagePopUp:
                if (!isYes)
                {
                    ShowSecondStageTutorial();
                }
                else
                {
                    ActiveTutorial();
                }

                break;
            case StagePopUpTutorial
            .SecondStagePopUp:
                if (!isYes)
                {
                    ShowCloseTutorial();
                }
                else
                {
                    DeactiveShowTutorialAgain();
                }

                break;
            case StagePopUpTutorial.FinalStagePopup:
                popUpClose.Close();
                GameManager.Instance.ResumeGame();
                break;
            // During the tutorial any button press closes the current step, whatever isYes is.
            case StagePopUpTutorial.ActiveTutorial:
                ClosePopUpShowTutorial();
                break;
        }
    }

    private System.Collections.IEnumerator
        CoroutineDelayShowTutorial()
    {
        yield return Dralaza.Utility.WaitForRealSeconds(.01f);
        ShowTutorial();
    }
}
