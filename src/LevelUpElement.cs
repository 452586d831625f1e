using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One level-up card (LevelUpManager.elementUIs / elementUIAdss). Its Button calls OnClick: a
/// normal card applies its skill at once, the ad card only after a rewarded video has played to
/// the end.
/// </summary>
public class LevelUpElement : MonoBehaviour
{
    public Image icon;
    public Text nameText;
    public Text descriptionText;
    /// <summary>The value line ("Attack : 5") or a support skill's effect.</summary>
    public Text valueText;
    /// <summary>Shown for ability skills only.</summary>
    public Text costText;
    public Text levelText;

    private SkillLevelUp skill;
    private bool isAdsSkill;
    private bool isWaitingVideo;
    private LevelUpManager levelUpManager;

    private void Awake()
    {
        levelUpManager = FindObjectOfType<LevelUpManager>();
    }

    /// <summary>
    /// Stops waiting for a video when the table closes, so a late one grants nothing.
    /// </summary>
    private void OnDisable()
    {
        if (isWaitingVideo)
        {
            StopWaitingVideo();
        }
    }

    /// <summary>
    /// currentUpgrade is the number of times the skill was taken; the card shows the level this
    /// pick gives. The ad card shows the bonus multiplied by adsSkillPowerUp, as it applies it.
    /// </summary>
    public void InitialLevelUp(SkillLevelUp skill, int currentUpgrade, bool isAdsSkill, int adsSkillPowerUp = 1)
    {
        this.skill = skill;
        this.isAdsSkill = isAdsSkill;
        icon.sprite = skill.images;
        nameText.text = skill.nameSkill;
        descriptionText.text = skill.description;
        levelText.text = "Lv." + (currentUpgrade + 1);
        SkillBonusAbilities bonus = skill as SkillBonusAbilities;
        costText.gameObject.SetActive(bonus != null);
        if (bonus != null)
        {
            valueText.text = isAdsSkill ? bonus.nameSkill + " : " + bonus.valueBonus * adsSkillPowerUp : bonus.DescritionValueBonus();
            costText.text = bonus.DescripttionCost();
        }
        else
        {
            valueText.text = ((SkillSupportBonus)skill).descriptionEffect;
        }
    }

    public void OnClick()
    {
        if (!isAdsSkill)
        {
            levelUpManager.ActiveSkill(skill);
            return;
        }
        if (isWaitingVideo)
            return;
        // Only a completed video grants the skill; a failed one lets the player pick again.
        isWaitingVideo = true;
        RewardVmax.instance.Finish.AddListener(OnVideoCompleted);
        RewardVmax.instance.FalseVideo.AddListener(StopWaitingVideo);
        ServiceManagerExtension.ShowRewardAds();
    }

    private void OnVideoCompleted()
    {
        StopWaitingVideo();
        levelUpManager.ActiveSkill(skill, true);
    }

    private void StopWaitingVideo()
    {
        isWaitingVideo = false;
        RewardVmax.instance.Finish.RemoveListener(OnVideoCompleted);
        RewardVmax.instance.FalseVideo.RemoveListener(StopWaitingVideo);
    }
}
