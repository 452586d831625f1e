/*
 * Drives one on-screen slot for an owned support skill. SkillSupportManager fills the slot through
 * InitialSupportSkill, which shows the icon and the upgrade level taken from the parent
 * LevelUpManager. When the level reaches the limit, a max marker replaces the number. A click
 * starts two coroutines, a cooldown that drains the panel fill and a timer counting the effect's
 * remaining seconds, then asks the parent SkillSupportManager to apply the skill.
 * ResetCountdownSkill ends the cooldown early.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SkillSupportGUIElement : MonoBehaviour
{
    public Button button;
    public Image icon;
    public Image panelCountdown;
    public UISpriteTextDisplay levelDisplay;
    public UISpriteTextDisplay timeLiveDisplay;
    public UISpriteTextDisplay countdownDisplay;
    public GameObject maxImge;

    private SkillSupportBonus skill;

    /// <summary>
    /// Kept so a running cooldown can be stopped by InitialSupportSkill or ResetCountdownSkill.
    /// </summary>
    private IEnumerator iEnumCountdown;

    private IEnumerator iEnumTimeActiveSkill;

    /// <summary>
    /// The slot starts hidden and disabled until a skill is assigned.
    /// </summary>
    private void Start()
    {
        DeactiveSkill();
    }
    private void OnDisable()
    {
    }

    private void DeactiveSkill()
    {
        levelDisplay.transform.parent.gameObject.SetActive(false);
        icon.gameObject.SetActive(false);
        button.interactable = false;
        panelCountdown.gameObject.SetActive(false);
        countdownDisplay.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called again on every upgrade of the same skill, which refreshes the level and cancels any
    /// running cooldown.
    /// </summary>
    public void InitialSupportSkill(SkillSupportBonus skill)
    {
        this.skill = skill;
        LevelUpManager levelUpManagerRef = GetComponentInParent<LevelUpManager>();
        levelDisplay.transform.parent.gameObject.SetActive(true);
        int currentLevel = levelUpManagerRef.GetCurrentUpgradeSkill(skill);
        if(currentLevel != skill.limitLevelUp)
        {
            levelDisplay.DisplayNumber(levelUpManagerRef.GetCurrentUpgradeSkill(skill));
        }
        else
        {
            levelDisplay.gameObject.SetActive(false);
            maxImge.SetActive(true);
        }
        button.interactable = true;
        icon.gameObject.SetActive(true);
        icon.sprite = skill.images;
        DeactiveCountdownPanel();
        if (iEnumCountdown != null)
        {
            StopCoroutine(iEnumCountdown);
        }
    }

    public void ResetCountdownSkill()
    {
        button.interactable = true;
        icon.gameObject.SetActive(true);
        icon.sprite = skill.images;
        DeactiveCountdownPanel();
        if (iEnumCountdown != null)
        {
            StopCoroutine(iEnumCountdown);
        }
    }

    private void ActiveCountdownPanel()
    {
        panelCountdown.gameObject.SetActive(true);
        countdownDisplay.gameObject.SetActive(true);
        panelCountdown.fillAmount = 1;
    }

    private void DeactiveCountdownPanel()
    {
        button.interactable = true;
        panelCountdown.gameObject.SetActive(false);
        countdownDisplay.gameObject.SetActive(false);
        countdownDisplay.gameObject.SetActive(false);
    }

    /// <summary>
    /// Ignored once the player is dead. A running effect timer is restarted, so the displayed
    /// duration starts over.
    /// </summary>
    public void ButtonClickProcess()
    {
        if(GameManager.Instance.isPlayerDie)
        {
            return;
        }
        button.interactable = false;
        ActiveCountdownPanel();
        iEnumCountdown = CoroutineCountdownTime(skill.countdown);
        StartCoroutine(iEnumCountdown);
        if (iEnumTimeActiveSkill != null)
        {
            StopCoroutine(iEnumTimeActiveSkill);
        }
        iEnumTimeActiveSkill = CoroutineCountdownTimelive(skill.timeEffect);
        StartCoroutine(iEnumTimeActiveSkill);
        transform.GetComponentInParent<SkillSupportManager>().SupportSkillProcess(skill);
    }

    /// <summary>
    /// Counts down in scaled time with the fill as remaining/countdown. With a countdown of 10, the
    /// display shows 10 at first and 9 once the time drops below 10. The loop ends when the time
    /// falls below zero.
    /// </summary>
    private IEnumerator CoroutineCountdownTime(float time)
    {
        float _floatTime = time;
        int _intTimer = (int)(_floatTime);
        countdownDisplay.DisplayNumber(_intTimer);
        while (_floatTime >= 0)
        {
            _floatTime -= Time.deltaTime;
            panelCountdown.fillAmount = _floatTime / skill.countdown;
            if (_intTimer != (int)_floatTime)
            {
                _intTimer = (int)_floatTime;
                countdownDisplay.DisplayNumber(_intTimer);
            }
            yield return null;
        }
        DeactiveCountdownPanel();
    }

    private IEnumerator CoroutineCountdownTimelive(float time)
    {
        // A skill with no effect duration shows no timer.
        if(time == 0)
        {
            yield break;
        }
        timeLiveDisplay.gameObject.SetActive(true);
        float _floatTime = time;
        int _intTimer = (int)(_floatTime);
        timeLiveDisplay.DisplayNumber(_intTimer);
        while (_floatTime >= 0)
        {
            _floatTime -= Time.deltaTime;
            if (_intTimer != (int)_floatTime)
            {
                _intTimer = (int)_floatTime;
                timeLiveDisplay.DisplayNumber(_intTimer);
            }
            yield return null;
        }
        timeLiveDisplay.gameObject.SetActive(false);

    }
}
