/*
 * Runs the level-up choice: it pauses play, offers three skills drawn from a priority-weighted
 * pool, and applies the one the player picks. Two lists of the same skills drive the draw.
 * listSkillValidated holds each skill's weight in the pool, and listSkillCached holds a counter
 * that grows every level-up until an unseen skill is forced onto the table. ActiveLevelUp leads
 * through a one-second delay to ShowLevelUpTable and RandomLevelUp. ActiveSkill then reweights
 * both lists, counts the upgrade, applies the bonus or hands a support skill to
 * SkillSupportManager, and prunes maxed skills. Support skills join the pool only after the first
 * one is chosen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelUpManager : MonoBehaviour
{
	public GameObject levelUpContainer;

	public Animator anim;

	public LevelUpElement[] elementUIs;

	public LevelUpElement[] elementUIAdss;

	public Animation levelUpText;

	/// <summary>
	/// Every skill, abilities and support alike, with its base weight. Entries are copied into the
	/// working lists rather than edited.
	/// </summary>
	public List<DataSkillProperty> listSkillData;

	/// <summary>
	/// Weighted pool source: each entry contributes its priority count of copies to the draw in
	/// RandomLevelUp.
	/// </summary>
	private List<DataSkillProperty> listSkillValidated;

	/// <summary>
	/// Per-skill counters, starting at const_initialAppear. They rise by one each level-up and are
	/// reset for the skills that were just shown.
	/// </summary>
	private List<DataSkillProperty> listSkillCached;

	private SkillLevelUp lastSkillSelected;

	/// <summary>
	/// Set once, when the first support skill is picked; from then on the random support slot is no
	/// longer rolled.
	/// </summary>
	private bool setSupportSkillActive;

	/// <summary>
	/// Percent chance, compared against a roll in [0, 100), that slot 0 is a random support skill.
	/// </summary>
	public float probabilySupportSkillAppear = 20f;

	/// <summary>
	/// Counters reaching const_maxAppearAbilities + const_initialAppear (6 + 3 = 9) force an
	/// ability onto the table.
	/// </summary>
	private readonly int const_maxAppearAbilities = 6;

	/// <summary>
	/// Non-ability skills need a counter of 12 + 3 = 15 before they are forced.
	/// </summary>
	private readonly int const_maxAppearSkill = 12;

	private readonly int const_initialAppear = 3;

	private readonly int const_focusSkillSupport = 1;

	private readonly int const_forcusAbilitiesBonus = 4;

	/// <summary>
	/// At most this many slots are filled by the support roll and forced picks together; the rest
	/// are random.
	/// </summary>
	private readonly int const_maxNumberTake = 2;

	private readonly int limitedNumberSupportSkill = 3;

	/// <summary>
	/// Upgrade counts, one per listSkillData entry in the same order.
	/// </summary>
	private LevelUpData[] dataLevelUp;

	/// <summary>
	/// The three skills currently on the table, read back by ModifyPrioritySkill after the pick.
	/// </summary>
	private SkillLevelUp[] randomSkillDisplays;

	private UIGameplayController uiGameplay;

	private SkillSupportManager supportSkillManager;

	private bool isTutorialSkill;

	private bool isShowAdsSkill;

	/// <summary>
	/// Blocks a second pick until DiactiveByTime clears it, so repeated clicks apply only one
	/// skill.
	/// </summary>
	private bool isSelected;

	/// <summary>
	/// Multiplier applied to an ability's value when it is taken from the ads slot.
	/// </summary>
	private int adsSkillPowerUp;

	/// <summary>
	/// Makes the support-skill pruning in ValidateListSkill run only once.
	/// </summary>
	private bool isFullSupportSkill;

	private void Awake()
	{
		// Initially holds three empty slots until the first table is drawn.
		randomSkillDisplays = new SkillLevelUp[limitedNumberSupportSkill];
		listSkillValidated = new List<DataSkillProperty>();
		// Only exact SkillBonusAbilities types start in the pool; support skills are added later
		// by AddSupportSkillToRandom.
		for (int i = 0; i < listSkillData.Count; i++)
		{
			if (listSkillData[i].skill.GetType() == typeof(SkillBonusAbilities))
			{
				listSkillValidated.Add(listSkillData[i]);
			}
		}
		listSkillCached = new List<DataSkillProperty>(listSkillValidated);
		for (int j = 0; j < listSkillCached.Count; j++)
		{
			// The struct is rebuilt rather than edited in place, so every counter starts at 3.
			listSkillCached[j] = new DataSkillProperty(listSkillCached[j].skill, const_initialAppear);
		}
		InitialDataLevelUp();
		supportSkillManager = UnityEngine.Object.FindObjectOfType<SkillSupportManager>();
		uiGameplay = UnityEngine.Object.FindObjectOfType<UIGameplayController>();
		isSelected = false;
		setSupportSkillActive = false;
	}

	/// <summary>
	/// Matches by nameSkill rather than by reference, so a copy with the same nameSkill resolves to
	/// the same entry. Returns -1 when the skill is not listed.
	/// </summary>
	public int GetCurrentUpgradeSkill(SkillLevelUp skill)
	{
		for (int i = 0; i < dataLevelUp.Length; i++)
		{
			if (dataLevelUp[i].skill.nameSkill == skill.nameSkill)
			{
				return dataLevelUp[i].currentUpgrade;
			}
		}
		return -1;
	}

	public void ActiveLeveUpTutorial()
	{
		isTutorialSkill = true;
	}

	public void DeactiveLevelUpTutorial()
	{
		isTutorialSkill = false;
	}

	/// <summary>
	/// The multiplier is stored only when the ads slot is requested; otherwise the previous value
	/// stays.
	/// </summary>
	public void ActiveLevelUp(bool isShowAdsSkill, int adsSkillPowerUp = 1)
	{
		this.isShowAdsSkill = isShowAdsSkill;
		if(isShowAdsSkill)
		{
			this.adsSkillPowerUp = adsSkillPowerUp;
		}
		levelUpText.Play();
		uiGameplay.ResetHealth();
		uiGameplay.ResetStamina();
		GameManager.Instance.Player.GetComponent<CharacterController>().CharacterLevelUp();
		StartCoroutine(WaitForShowLevelUpTable());
	}

	private IEnumerator WaitForShowLevelUpTable()
	{
		// WaitForSeconds counts scaled time, so this delay passes before ShowLevelUpTable sets
		// Time.timeScale to 0.
		yield return new WaitForSeconds(1f);
		ShowLevelUpTable();
		uiGameplay.ChangeExpPanel(1f);
	}

	private void ShowLevelUpTable()
	{
		AudioManager.Instance.GameplaySound.PlaySoundPanelAppear();
		levelUpContainer.SetActive(true);
		// Freezes scaled time while the table is open; gameplay waits on the player's pick.
		Time.timeScale = 0f;
		for (int i = 0; i < 3; i++)
		{
			elementUIs[i].gameObject.SetActive(true);
		}
		for (int j = 0; j < 3; j++)
		{
			elementUIAdss[j].gameObject.SetActive(false);
		}
		randomSkillDisplays = RandomLevelUp();
		int indexAds = -1;
		// The ads slot goes to the first shown ability that is neither PushBack nor ReduceCost. If
		// there is none, indexAds stays -1 and all three slots use the normal UI.
		if(isShowAdsSkill)
		{
			for(int i = 0; i < 3; i++)
			{
				if(randomSkillDisplays[i].GetType() == typeof(SkillBonusAbilities))
				{
					SkillBonusAbilities skill = (SkillBonusAbilities)randomSkillDisplays[i];
					if(skill.typeAbilityBonus != TypeAbilitiesBonus.PushBack && skill.typeAbilityBonus != TypeAbilitiesBonus.ReduceCost)
					{
						indexAds = i;
						break;
					}
				}
			}
		}
		for (int i = 0; i < randomSkillDisplays.Length; i++)
		{
			if (i != indexAds)
			{
				elementUIs[i].InitialLevelUp(randomSkillDisplays[i], GetCurrentUpgradeSkill(randomSkillDisplays[i]),false);
				continue;
			}
			else
			{
				// The normal element for this slot is hidden and its ads twin shows the same skill
				// with the multiplier.
				elementUIs[i].gameObject.SetActive(false);
				elementUIAdss[i].gameObject.SetActive(true);
				elementUIAdss[i].InitialLevelUp(randomSkillDisplays[i], GetCurrentUpgradeSkill(randomSkillDisplays[i]),true,adsSkillPowerUp);
			}
		}
	}

	/// <summary>
	/// Called by the UI with the picked skill. The order matters: weights are adjusted against the
	/// table still in randomSkillDisplays, the upgrade is counted, the effect is applied, and only
	/// then are maxed skills pruned.
	/// </summary>
	public void ActiveSkill(SkillLevelUp skillSelected, bool isAdsSkill = false)
	{
		// Recorded before the isSelected guard, so duplicate clicks are still counted here.
		AnalysisCollectionExtension.RegistData(skillSelected.nameSkill, 1);
		if (isSelected)
		{
			return;
		}
		isSelected = true;
		ModifyPrioritySkill(skillSelected);
		lastSkillSelected = skillSelected;
		for (int i = 0; i < dataLevelUp.Length; i++)
		{
			// Reference comparison, so only the asset from listSkillData is counted, not a copy of
			// it.
			if (dataLevelUp[i].skill == skillSelected)
			{
				dataLevelUp[i].currentUpgrade++;
			}
		}
		if (skillSelected.GetType() == typeof(SkillSupportBonus))
		{
			supportSkillManager.InititalGUISupportSkill(skillSelected as SkillSupportBonus);
			// Only the first support skill picked adds itself and its two companion types to the
			// pool.
			if (!setSupportSkillActive)
			{
				setSupportSkillActive = true;
				AddSupportSkillToRandom(skillSelected as SkillSupportBonus);
			}
		}
		else
		{
			SkillBonusAbilities skillBonus = (SkillBonusAbilities)skillSelected;
			int value = skillBonus.valueBonus;
			if(isAdsSkill)
			{
				// For example, a valueBonus of 5 with adsSkillPowerUp 2 applies 10. The cost below
				// is never multiplied.
				value *= adsSkillPowerUp;
			}
			AbilityCharacterController acc = UnityEngine.Object.FindObjectOfType<AbilityCharacterController>();
			switch (skillBonus.typeAbilityBonus)
			{
			case TypeAbilitiesBonus.ApUp:
				acc.UpgradeAttackPower(value);
				acc.ChangeCost(skillBonus.cost);
				break;
			case TypeAbilitiesBonus.ExpUp:
				acc.ChangeExp(value);
				break;
			case TypeAbilitiesBonus.HpRegainUp:
				acc.ChangeRecoverHp(value);
				acc.ChangeCost(skillBonus.cost);
				break;
			case TypeAbilitiesBonus.HpUp:
				acc.UpgradeMaxHP(value);
				acc.ChangeCost(skillBonus.cost);
				break;
			case TypeAbilitiesBonus.PushBack:
				acc.ChangePush(value);
				acc.ChangeCost(skillBonus.cost);
				break;
			case TypeAbilitiesBonus.ReduceCost:
				acc.ChangeCost(skillBonus.cost);
				break;
			case TypeAbilitiesBonus.SpeedUp:
				acc.ChangeAttackSpeed(value);
				acc.ChangeCost(skillBonus.cost);
				break;
			case TypeAbilitiesBonus.StaminaRegainUp:
				acc.ChangeRecoverStamina(value);
				acc.ChangeCost(skillBonus.cost);
				break;
			case TypeAbilitiesBonus.StaminaUP:
				acc.UpgradeMaxStamina(value);
				acc.ChangeCost(skillBonus.cost);
				break;
			case TypeAbilitiesBonus.EventUp:
				acc.ChangeEventUp(value);
				break;
			}
		}
		GameManager.Instance.ResumeGame();
		// The panel hides half a second later in DiactiveByTime; isSelected stays true until then.
		anim.SetTrigger("Close");
		StartCoroutine(DiactiveByTime());
		ValidateListSkill(skillSelected);
		for(int i = 0; i < 6; i++)
		{
			GC.Collect();
		}
	}

	private IEnumerator DiactiveByTime()
	{
		// Counted in scaled time, so the close completes only while Time.timeScale is above zero.
		yield return new WaitForSeconds(0.5f);
		isSelected = false;
		levelUpContainer.SetActive(false);
	}

	/// <summary>
	/// Builds the three-slot table. Slot 0 may first go to a rolled support skill. Skills whose
	/// counters passed their threshold are forced next, up to two slots in total. Remaining slots
	/// are drawn from the weighted pool, and every copy of a drawn skill is removed, so no skill
	/// appears twice.
	/// </summary>
	private SkillLevelUp[] RandomLevelUp()
	{
		List<SkillLevelUp> _broadcastSkill = new List<SkillLevelUp>();
		for (int i = 0; i < listSkillValidated.Count; i++)
		{
			for (int j = 0; j < listSkillValidated[i].priority; j++)
			{
				// A weight of 4 puts four copies in the list, giving that skill four times the
				// chance of a weight-1 skill.
				_broadcastSkill.Add(listSkillValidated[i].skill);
			}
		}
		// The previous pick is excluded from this table.
		_broadcastSkill.RemoveAll((SkillLevelUp _ele) => _ele == lastSkillSelected);
		SkillLevelUp[] _randomSkillAppears = new SkillLevelUp[limitedNumberSupportSkill];
		int _currentIndex = 0;
		bool _supportSkillInBroadCast = false;
		if (!setSupportSkillActive && !isTutorialSkill)
		{
			float _compareProbabilitySupportSkill = UnityEngine.Random.Range(0f, 100f);
			if (_compareProbabilitySupportSkill < probabilySupportSkillAppear)
			{
				_supportSkillInBroadCast = true;
				List<SkillLevelUp> _broadcastSupportSkills = new List<SkillLevelUp>();
				for (int i = 0; i < listSkillData.Count; i++)
				{
					if (listSkillData[i].skill.GetType() == typeof(SkillSupportBonus))
					{
						for (int j = 0; j < listSkillData[i].priority; j++)
						{
							_broadcastSupportSkills.Add(listSkillData[i].skill);
						}
					}
				}
				// Draws from every support skill in listSkillData by its base weight, whether or
				// not it is in the validated pool.
				_randomSkillAppears[0] = _broadcastSupportSkills[UnityEngine.Random.Range(0, _broadcastSupportSkills.Count)];
				_currentIndex++;
			}
		}
		// Highest counters first, so the longest-waiting skills claim the forced slots.
		DataSkillProperty[] _sortedSkillCached = (from _ele in listSkillCached
										orderby _ele.priority descending
										select _ele).ToArray();
		for (int i = 0; i < _sortedSkillCached.Length; i++)
		{
			int _forceThreshold = 0;
			if (_sortedSkillCached[i].skill.GetType() == typeof(SkillBonusAbilities))
			{
				_forceThreshold = const_maxAppearAbilities + const_initialAppear;
			}
			else
			{
				_forceThreshold = const_maxAppearSkill + const_initialAppear;
			}
			// An ability whose counter climbed from 3 to 9 over six level-ups without being shown
			// meets the threshold here.
			if (_sortedSkillCached[i].priority >= _forceThreshold && _currentIndex < const_maxNumberTake)
			{
				// Only one support skill may be forced. Forcing it removes all support skills from
				// the pool, and any later overdue support skill is skipped.
				if (_sortedSkillCached[i].skill.GetType() == typeof(SkillSupportBonus) && !_supportSkillInBroadCast)
				{
					_broadcastSkill.RemoveAll((SkillLevelUp _ele) => _ele.GetType() == typeof(SkillSupportBonus));
					_supportSkillInBroadCast = true;
				}
				else if(_sortedSkillCached[i].skill.GetType() == typeof(SkillSupportBonus))
				{
					continue;
				}
				_randomSkillAppears[_currentIndex] = _sortedSkillCached[i].skill;
				_broadcastSkill.RemoveAll((SkillLevelUp _ele) => _ele == _sortedSkillCached[i].skill);
				_currentIndex++;
			}
			else if (_currentIndex >= 3)
			{
				break;
			}
		}
		// The tutorial shapes the pool by character level: level 2 removes support skills, and
		// level 3 offers only support skills by base weight.
		if (isTutorialSkill)
		{
			RewardPlayerController reward = UnityEngine.Object.FindObjectOfType<RewardPlayerController>();
			switch (reward.CurrentLevelCharacter)
			{
			case 2:
				_broadcastSkill.RemoveAll((SkillLevelUp _ele) => _ele.GetType() == typeof(SkillSupportBonus));
				break;
			case 3:
				_broadcastSkill.Clear();
				for (int i = 0; i < listSkillData.Count; i++)
				{
					if (listSkillData[i].skill.GetType() == typeof(SkillSupportBonus))
					{
						for (int j = 0; j < listSkillData[i].priority; j++)
						{
							_broadcastSkill.Add(listSkillData[i].skill);
						}
					}
				}
				break;
			}
		}
		// The pool must still hold a skill for every slot left to fill.
		for (int i = _currentIndex; i < _randomSkillAppears.Length; i++)
		{
			_randomSkillAppears[i] = _broadcastSkill[UnityEngine.Random.Range(0, _broadcastSkill.Count)];
			_broadcastSkill.RemoveAll((SkillLevelUp _ele) => _ele == _randomSkillAppears[i]);
			// Outside the tutorial, one support skill per table: drawing one removes the rest.
			if (_randomSkillAppears[i].GetType() == typeof(SkillSupportBonus) && !isTutorialSkill)
			{
				_broadcastSkill.RemoveAll((SkillLevelUp _ele) => _ele.GetType() == typeof(SkillSupportBonus));
			}
		}
		return _randomSkillAppears;
	}

	/// <summary>
	/// Removes a skill from both lists once its upgrade count equals limitLevelUp. When
	/// SkillSupportManager holds three support skills, it also drops every support skill not
	/// already active, so only held ones can still be upgraded.
	/// </summary>
	private void ValidateListSkill(SkillLevelUp skillSelected)
	{
		if (GetCurrentUpgradeSkill(skillSelected) == skillSelected.limitLevelUp)
		{
			listSkillValidated.RemoveAll((DataSkillProperty _ele) => _ele.skill == skillSelected);
			listSkillCached.RemoveAll((DataSkillProperty _ele) => _ele.skill == skillSelected);
		}
		if (!isFullSupportSkill && supportSkillManager.GetCurrentSupportSkill() == 3)
		{
			isFullSupportSkill = true;
			listSkillValidated.RemoveAll((DataSkillProperty _ele) => _ele.skill.GetType() == typeof(SkillSupportBonus) && !supportSkillManager.CheckSupportSkillActive(_ele.skill));
			listSkillCached.RemoveAll((DataSkillProperty _ele) => _ele.skill.GetType() == typeof(SkillSupportBonus) && !supportSkillManager.CheckSupportSkillActive(_ele.skill));
		}
	}

	/// <summary>
	/// First every counter rises by one. Then, for each shown skill, one not picked loses 2 weight
	/// and its counter resets to 2. The picked one gains 4 weight (ability) or 1 (support), and its
	/// counter resets to 1. Example: an ability of weight 5 becomes 3 if passed over, or 9 if
	/// picked.
	/// </summary>
	private void ModifyPrioritySkill(SkillLevelUp skillSelected)
	{
		for (int i = 0; i < listSkillCached.Count; i++)
		{
			listSkillCached[i] = new DataSkillProperty(listSkillCached[i].skill, listSkillCached[i].priority + 1);
		}
		for (int j = 0; j < randomSkillDisplays.Length; j++)
		{
			// Before any support skill is owned, a shown support skill is not in the validated
			// pool, so it is skipped.
			if (randomSkillDisplays[j].GetType() == typeof(SkillSupportBonus) && !setSupportSkillActive)
			{
				continue;
			}
			int index = GetSkillInValidatedList(randomSkillDisplays[j]);
			DataSkillProperty dataSkilled = listSkillValidated[index];
			if (randomSkillDisplays[j].nameSkill != skillSelected.nameSkill)
			{
				listSkillValidated[index] = new DataSkillProperty(dataSkilled.skill, dataSkilled.priority -= 2);
				// The index from the validated list is also used for the cached list, which relies
				// on both lists holding the same skills in the same order.
				listSkillCached[index] = new DataSkillProperty(dataSkilled.skill, 2);
			}
			else
			{
				if (skillSelected.GetType() != typeof(SkillSupportBonus))
				{
					listSkillValidated[index] = new DataSkillProperty(dataSkilled.skill, dataSkilled.priority += const_forcusAbilitiesBonus);
				}
				else
				{
					listSkillValidated[index] = new DataSkillProperty(dataSkilled.skill, dataSkilled.priority += const_focusSkillSupport);
				}
				// For an ability the constructor clamps this 1 up to 2.
				listSkillCached[index] = new DataSkillProperty(dataSkilled.skill, 1);
			}
		}
	}

	/// <summary>
	/// Adds the picked support type and its two companions from SetSkillSupportReturn to both
	/// lists, each counter starting at 3.
	/// </summary>
	private void AddSupportSkillToRandom(SkillSupportBonus skillSelected)
	{
		TypeSkillBonus[] skillSuppportReturnList = SetSkillSupportReturn(skillSelected);
		for (int i = 0; i < listSkillData.Count; i++)
		{
			if (listSkillData[i].skill.GetType() == typeof(SkillSupportBonus))
			{
				for (int j = 0; j < skillSuppportReturnList.Length; j++)
				{
					if ((listSkillData[i].skill as SkillSupportBonus).typeSkillBonus == skillSuppportReturnList[j])
					{
						listSkillValidated.Add(listSkillData[i]);
						listSkillCached.Add(new DataSkillProperty(listSkillData[i].skill, const_initialAppear));
					}
				}
			}
		}
	}

	/// <summary>
	/// Slot 0 is the picked type and slots 1–2 its companions. For example, AttackBoost yields
	/// AttackBoost, StaminaRecover and TimeRecover. A type with no case leaves slots 1–2 at the
	/// enum's default value.
	/// </summary>
	private TypeSkillBonus[] SetSkillSupportReturn(SkillSupportBonus skillSelected)
	{
		TypeSkillBonus[] skillSuppportReturnList = new TypeSkillBonus[3];
		skillSuppportReturnList[0] = skillSelected.typeSkillBonus;
		switch (skillSelected.typeSkillBonus)
		{
		case TypeSkillBonus.AttackBoost:
			skillSuppportReturnList[1] = TypeSkillBonus.StaminaRecover;
			skillSuppportReturnList[2] = TypeSkillBonus.TimeRecover;
			break;
		case TypeSkillBonus.DamageReduce:
			skillSuppportReturnList[1] = TypeSkillBonus.SupportRocket;
			skillSuppportReturnList[2] = TypeSkillBonus.TimeRecover;
			break;
		case TypeSkillBonus.StaminaRecover:
			skillSuppportReturnList[1] = TypeSkillBonus.LongRange;
			skillSuppportReturnList[2] = TypeSkillBonus.AttackBoost;
			break;
		case TypeSkillBonus.SupportRocket:
			skillSuppportReturnList[1] = TypeSkillBonus.StaminaRecover;
			skillSuppportReturnList[2] = TypeSkillBonus.LongRange;
			break;
		case TypeSkillBonus.TimeRecover:
			skillSuppportReturnList[1] = TypeSkillBonus.LongRange;
			skillSuppportReturnList[2] = TypeSkillBonus.AttackBoost;
			break;
		case TypeSkillBonus.LongRange:
			skillSuppportReturnList[1] = TypeSkillBonus.TimeRecover;
			skillSuppportReturnList[2] = TypeSkillBonus.AttackBoost;
			break;
		}
		return skillSuppportReturnList;
	}

	private void InitialDataLevelUp()
	{
		dataLevelUp = new LevelUpData[listSkillData.Count];
		for (int i = 0; i < dataLevelUp.Length; i++)
		{
			// LevelUpData is a struct, so the array elements are assigned in place.
			dataLevelUp[i].skill = listSkillData[i].skill;
			dataLevelUp[i].currentUpgrade = 0;
		}
	}

	/// <summary>
	/// Matches by nameSkill; returns -1 when the skill is not in the validated pool.
	/// </summary>
	private int GetSkillInValidatedList(SkillLevelUp skill)
	{
		for (int i = 0; i < listSkillValidated.Count; i++)
		{
			if (skill.nameSkill == listSkillValidated[i].skill.nameSkill)
			{
				return i;
			}
		}
		return -1;
	}

	[Serializable]
	public struct DataSkillProperty
	{
		public SkillLevelUp skill;

		/// <summary>
		/// The Range attribute limits only inspector editing; the constructor allows other values.
		/// </summary>
		[Range(1f, 10f)]
		public int priority;

		/// <summary>
		/// Ability priorities are clamped to 2–20, and a result of exactly 20 drops to 10. For
		/// example, 25 → 20 → 10 and 15 stays 15. Other skill types keep the value unchanged.
		/// </summary>
		public DataSkillProperty(SkillLevelUp skill, int priority)
		{
			this.skill = skill;
			if (skill.GetType() == typeof(SkillBonusAbilities))
			{
				this.priority = Mathf.Clamp(priority, 2, 20);
				if (this.priority == 20)
				{
					this.priority = 10;
				}
			}
			else
			{
				this.priority = priority;
			}
		}
	}

	public struct LevelUpData
	{
		public SkillLevelUp skill;

		public int currentUpgrade;
	}
}
