/*
 * Holds one character's stats as a serializable bundle. Strength, vitality and stamina are grouped
 * objects. Range, bonus experience, push force, the two potion effects and limitedZombie are flat
 * values. The constructor only copies its arguments into the fields.
 */
using System;

[Serializable]
public class Abilities
{
    public Strength strength;
    public Vitality vitality;
    public Stamina stamina;
    public float rangeAttack;
    public int bonusExp;
    public float pushForce;
    public float hpPotionEffect;
    public float stPotionEffect;
    public int limitedZombie;

    public Abilities(Strength strength, Vitality vitality, Stamina stamina, float rangeAttack, int bonusExp, float pushForce, float hpPotionEffect, float stPotionEffect, int limitedZombie)
    {
        this.strength = strength;
        this.vitality = vitality;
        this.stamina = stamina;
        this.rangeAttack = rangeAttack;
        this.bonusExp = bonusExp;
        this.pushForce = pushForce;
        this.hpPotionEffect = hpPotionEffect;
        this.stPotionEffect = stPotionEffect;
        this.limitedZombie = limitedZombie;
    }
}
