/*
 * Groups the strength, vitality and stamina upgrade entries into one serializable object.
 */
using System;

[Serializable]
public class AbilitiesUpgrade 
{
    public StrengthUpgrade strUpgrade;

    public VitalityUpgrade vitUpgrade;

    public StaminaUpgrade staUpgrade;
}
