/*
 * Owns the support skills the player has acquired and fires their effects. Each new skill is
 * cloned and bound to the next free GUI slot, so skillActivateds[i] and elements[i] refer to the
 * same skill. Picking an owned skill again upgrades that clone. SkillSupportGUIElement calls
 * SupportSkillProcess on click, which applies shared effects and then the type-specific one.
 * LevelUpManager queries the owned count and types to limit what it offers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillSupportManager : MonoBehaviour
{
	public SkillSupportGUIElement[] elements;

	public SkillSupportBonus[] supportSkills;

	public GameObject rocketPrefabs;

	/// <summary>
	/// Clones in slot order; their index matches the GUI element that shows them.
	/// </summary>
	private List<SkillSupportBonus> skillActivateds;

	private AbilityCharacterController abilitiesController;

	private CharacterController characterController;

	private GameWaveController gameWaveController;

	/// <summary>
	/// Next free slot; once every element is used, new skills are ignored.
	/// </summary>
	private int currentSlot;

	private IEnumerator iEnumReduceDamageActive;

	private void Awake()
	{
		skillActivateds = new List<SkillSupportBonus>();
		abilitiesController = UnityEngine.Object.FindObjectOfType<AbilityCharacterController>();
		gameWaveController = UnityEngine.Object.FindObjectOfType<GameWaveController>();
	}

	private void Start()
	{
		characterController = GameManager.Instance.Player.GetComponent<CharacterController>();
	}

	/// <summary>
	/// A match by nameSkill upgrades the owned clone and refreshes its slot. Otherwise a clone of
	/// the given asset takes the next slot, so upgrades never change the asset itself.
	/// </summary>
	public void InititalGUISupportSkill(SkillSupportBonus skill)
	{
		for (int i = 0; i < skillActivateds.Count; i++)
		{
			if (skillActivateds[i].nameSkill == skill.nameSkill)
			{
				UpgradeSupportSkill(skillActivateds[i]);
				elements[i].InitialSupportSkill(skillActivateds[i]);
				return;
			}
		}
		if (currentSlot < elements.Length)
		{
			SkillSupportBonus skillInstance = UnityEngine.Object.Instantiate(skill);
			elements[currentSlot].InitialSupportSkill(skillInstance);
			skillActivateds.Add(skillInstance);
			currentSlot++;
		}
	}

	private void UpgradeSupportSkill(SkillSupportBonus skill)
	{
		// Both values grow by their upgrade step on every repeat pick.
		skill.bonusValue += skill.upgradeBonusValue;
		skill.countdown += skill.upgradeCountdown;
	}

	public int GetCurrentSupportSkill()
	{
		return skillActivateds.Count;
	}

	/// <summary>
	/// Compares by support type, so any skill of an owned type counts as active.
	/// </summary>
	public bool CheckSupportSkillActive(SkillLevelUp _skill)
	{
		if (_skill.GetType() != typeof(SkillSupportBonus))
		{
			return false;
		}
		SkillSupportBonus supportSkill = _skill as SkillSupportBonus;
		for (int i = 0; i < skillActivateds.Count; i++)
		{
			if (skillActivateds[i].typeSkillBonus == supportSkill.typeSkillBonus)
			{
				return true;
			}
		}
		return false;
	}

	public void SupportSkillProcess(SkillSupportBonus skill)
	{
		// Every activation first triggers the character reaction and zombie push, then the effect
		// for its type. LongRange has no case here.
		characterController.CharacterActiveSkill(skill);
		gameWaveController.ActiveEffectPushingZombie();
		switch (skill.typeSkillBonus)
		{
		case TypeSkillBonus.AttackBoost:
			BoostAttackActive(skill);
			break;
		case TypeSkillBonus.DamageReduce:
			DameReductActive(skill);
			break;
		case TypeSkillBonus.StaminaRecover:
			StaminaRecoverActive();
			break;
		case TypeSkillBonus.SupportRocket:
			RocketSkillActive(skill);
			break;
		case TypeSkillBonus.TimeRecover:
			TimeRecoverActive();
			break;
		}
	}

	private void BoostAttackActive(SkillSupportBonus skill)
	{
		abilitiesController.BoostAttack(skill.bonusValue, skill.timeEffect);
	}

	/// <summary>
	/// A new activation cancels the running one, so the reduction lasts a full timeEffect from the
	/// latest use.
	/// </summary>
	private void DameReductActive(SkillSupportBonus skill)
	{
		if (iEnumReduceDamageActive != null)
		{
			StopCoroutine(iEnumReduceDamageActive);
		}
		iEnumReduceDamageActive = CoroutineReduceDamageActive(skill);
		StartCoroutine(iEnumReduceDamageActive);
	}

	private IEnumerator CoroutineReduceDamageActive(SkillSupportBonus skill)
	{
		characterController.ReduceDamage = skill.bonusValue;
		yield return new WaitForSeconds(skill.timeEffect);
		characterController.ReduceDamage = 0f;
	}

	private void StaminaRecoverActive()
	{
		UnityEngine.Object.FindObjectOfType<UIGameplayController>().ResetStamina();
		GameManager.Instance.Player.GetComponentInChildren<WeaponController>().ResetStamina();
	}

	private void RocketSkillActive(SkillSupportBonus skill)
	{
		StartCoroutine(RocketSpawnProcess(skill));
	}

	/// <summary>
	/// Rocket count equals bonusValue, one every 0.75 s after an initial 0.75 s wait. Damage is
	/// attackPower × 5 truncated; an attack power of 12 gives 60. The player position is captured
	/// once, so all rockets aim around where the player stood at activation.
	/// </summary>
	private IEnumerator RocketSpawnProcess(SkillSupportBonus skill)
	{
		Vector3 _playerPos = GameManager.Instance.Player.transform.position;
		float _bonusValue = 5f;
		int _rocketDamage = (int)(abilitiesController.GetAbilities.strength.attackPower * _bonusValue);
		yield return new WaitForSeconds(0.75f);
		for (int i = 0; i < skill.bonusValue; i++)
		{
			int _direction = ((UnityEngine.Random.Range(0, 2) != 0) ? (-1) : 1);
			// Targets lie 1 to 4 units to a randomly chosen side of the player, with a height
			// jitter of ±0.15.
			Vector3 _randomPosTarget = new Vector3(UnityEngine.Random.Range(_playerPos.x + 1f * _direction, _playerPos.x + 4f * _direction), UnityEngine.Random.Range(-0.15f, 0.15f));
			GameObject _rocket = UnityEngine.Object.Instantiate(rocketPrefabs, new Vector3(UnityEngine.Random.Range(_playerPos.x - 5f, _playerPos.x + 5f), 5f), Quaternion.identity);
			_rocket.GetComponent<RocketAirCratf>().IntialRocketTarget(_randomPosTarget, _rocketDamage);
			yield return new WaitForSeconds(0.75f);
		}
	}

	/// <summary>
	/// Clears the cooldown of every other owned slot; TimeRecover's own slot keeps its cooldown.
	/// </summary>
	private void TimeRecoverActive()
	{
		for (int i = 0; i < skillActivateds.Count; i++)
		{
			if (skillActivateds[i].typeSkillBonus != TypeSkillBonus.TimeRecover)
			{
				elements[i].ResetCountdownSkill();
			}
		}
	}

	private void ActiveRangeSkill()
	{
	}

	/// <summary>
	/// Toggles the Button component itself, leaving each slot's interactable cooldown state
	/// untouched.
	/// </summary>
	public void DisableSkill()
	{
		foreach (SkillSupportGUIElement skillButton in elements)
		{
			skillButton.button.enabled = false;
		}
	}

	public void EnableSkill()
	{
		foreach (SkillSupportGUIElement skillButton in elements)
		{
			skillButton.button.enabled = true;
		}
	}

	private void Update()
	{
	}
}
