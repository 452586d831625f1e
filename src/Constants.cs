/*
 * Shared game enums, inspector-serializable stat structs and small interfaces. Actions, events,
 * items, upgrades, damage types and character state are all named here. The damage interfaces and
 * the ad-response parser link gameplay and ad code.
 */
using UnityEngine;

public enum AnalysisCommonAction
{
	REVIVE_TIME,

	DEAD_MAP,

	HP_POTION,

	ST_POTION,

	END_MAP,

	TIME_PLAY
}
public enum CharacterName
{
	Charlotte,

	Alisa,

	Kito,

	Jame,

	Hikari,

	Elise,

	Ichiko
}
public enum EventID
{
	ZOMBIE_DEAD,

	COIN_CHANGE,

	GEM_CHANGE,

	COIN_ADD,

	GEM_ADD, 

	HPPOTION_ADD,

	STPOTION_ADD, 

	ZOMBIE_GETHURT,

	ACTIVE_HURTMODE,

	ACTIVE_SUN,

	PUSH_BACK, 

	RECACULATE_CANVAS,

	RESET_COMBO,

	SHOW_TUTORIAL,

	DONT_ENOUGHGEM

} 

public enum TypeItem
{
	/// <summary>
	/// None is pinned to 0, so Coin through StaminaItem take 1 to 4.
	/// </summary>
	None=0,
	Coin,
	Diamond,
	HealthItem,
	StaminaItem
}
[System.Serializable]
public struct ItemData
{
	/// <summary>
	/// This field uses TypeItemShop, not TypeItem, so only the two potion kinds can be stored.
	/// </summary>
	public TypeItemShop typeItem;

	public int quantify;
}

public enum TypeItemShop
{
	HPPotion,

	STPotion
}

public enum TypePotion
{
	HP,

	ST
}
public enum TypeUpgradeAbilities
{
	AP,

	ST,

	Hp
}
public enum TypeAbilitiesBonus
{
	ApUp,

	SpeedUp,

	HpUp,

	HpRegainUp,

	StaminaUP,

	StaminaRegainUp,

	PushBack,

	ExpUp,

	ReduceCost,

	EventUp
}
public enum TypeSkillBonus
{
	DamageReduce,

	AttackBoost,

	StaminaRecover,

	SupportRocket,

	TimeRecover,

	LongRange
}
public enum TypeGUI
{
	CoinBar,

	GemBar,

	HealthPotionBar,

	StaminaPotionBar
}
public enum TypeDamagePlayer
{
	Normal ,

	IgnoreDefense ,

	Fire ,

	Stun
}

public enum TypeDamageZombie
{
	Normal,

	Stun,

	Posion
}

/// <summary>
/// None is 1 rather than 0, so it is a bit of its own and can be combined with the other flags.
/// </summary>
[System.Flags]
public enum TypeBoost
{
	None = 1,

	AttackBoost = 2,

	RangeBoost = 4
}

public enum TypeReward
{
	FullHealth,

	FullStamina,

	Coin,

	Gem,

	SupportRocket
}

public enum TypeEffectDead
{
	Head,

	NoHead
}
public enum Unit
{
	None,

	Percentage
}

[System.Flags]
public enum CharacterState
{
	/// <summary>
	/// Each state is a separate bit, and None is bit 1 instead of 0.
	/// </summary>
	None = 1,

	Stunning = 2,

	Poison = 4,

	Moving = 8,

	ActiveSkill = 16,

	Die = 32,

	/// <summary>
	/// StopAttack is 58, which is 32+16+8+2. That is Die | ActiveSkill | Moving | Stunning, so one
	/// mask test covers any of those four states.
	/// </summary>
	StopAttack = 58
}
public enum TypeSlider
{
    AttackPower,
    AttackSpeed,
    HealthPoints,
    RagainHP,
    Capacity,
    RegainStamina,
    CostStamina,
    RangeAttack
}
public enum TypeSorting
{
	Update,

	OneTime,

	Manual
}
[System.Serializable]
public struct Strength
{
	public int attackPower;

	/// <summary>
	/// Range only limits the value in the Unity inspector. Code can still assign any float.
	/// </summary>
	[Range(0.01f, 1f)]
	public float attackSpeed;
}
[System.Serializable]
public struct StrengthUpgrade
{
	public int attackPower;

	/// <summary>
	/// The inspector keeps this between 1 and 100. Nothing here enforces it at runtime.
	/// </summary>
	[Range(1,100)]
	public int percentageAttSpeed;
}
[System.Serializable]
public struct Vitality
{
	public int healthPoints;

	public float healthRegain;
}
[System.Serializable]
public struct VitalityUpgrade
{
	public int healthPoints;

	public float healthRegain;
}
[System.Serializable]
public struct Stamina
{
	public int staminaPoints;

	public float staminaRegain;

	public int cost;
}
[System.Serializable]
public struct StaminaUpgrade
{
	public int staminaPoints;

	public float staminaRegain;
}
[System.Serializable]
public struct RecordingData
{
	public int exp;

	public int numberKill;

	public int combo;
}
public struct DataUpgrade
{
	public int timeUpgradeStr;

	public int timeUpgradeVit ;

	public int timeUpgradeSta;
}
public struct DataAnalysis
{
	public string catetory;

	public string action;

	public int value;
}
/// <summary>
/// A zombie is hurt by player damage types, while a character in the next interface is hurt by
/// zombie damage types. Both default to Normal.
/// </summary>
public interface ITakeDamageZombie{
    void GetHurt(int damage,Vector3 postionGetDamage,  TypeDamagePlayer typeDamage=TypeDamagePlayer.Normal);
}
public interface ITakeDamageCharacter{
    void    GetHurt(int damage,Vector3 postionGetDamage,TypeDamageZombie typeDamage= TypeDamageZombie.Normal);
}
/// <summary>
/// VMaxNativeAdComponent.OnAdCached calls this with the plugin, a fresh VmaxNativeAd bound to that
/// component, and the raw JSON string.
/// </summary>
public interface IResponseParser{
	void OnResponseParse(VMAXPlugin adref, VmaxNativeAd nativeAd, string response);
}
