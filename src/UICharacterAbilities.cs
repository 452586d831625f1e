/*
 * Drives a set of stat sliders for the selected character. Each UISliderAbility reads one stat
 * chosen by its typeSlider. Its slider maximum is the highest value of that stat across every
 * character in CharacterManagers.Instance.listCharaters, so sliders compare characters on a shared
 * scale. UICharacterAbilities sets the maxima once in Start. It then restarts each slider's glide,
 * both in Start and whenever CharacterSelectChange is called. Each entry keeps its own iterator,
 * so a running glide can be stopped before a new one begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UISliderAbility
{
    public Slider slider;
    public TypeSlider typeSlider;
    public IEnumerator corutineUpdateSlider;
    /// <summary>
    /// Besides setting the maximum, this stores an iterator. Start then has a non-null value to
    /// pass to StopCoroutine.
    /// </summary>
    public void GetMaxValue() 
    {
        corutineUpdateSlider = UpdateSlider();
        slider.maxValue = GetMaxValue(typeSlider);
    }

    public void SetCoroutine() 
    {
        corutineUpdateSlider = UpdateSlider();
    }

    /// <summary>
    /// The target is read only when the iterator first runs, which StartCoroutine triggers. The
    /// speed equals the starting distance, so each glide lasts about one second: going from 10 to
    /// 60 moves 50 per second. Gaps of 0.01 or less skip the loop and snap.
    /// </summary>
    IEnumerator UpdateSlider()
    {
        var _value = GetValue();
        var _speed = Mathf.Abs(_value - slider.value);
        while (Mathf.Abs(slider.value-_value) > 0.01f)
        {
            slider.value = Mathf.MoveTowards(slider.value, _value, _speed * Time.deltaTime);
            yield return null;
        }
        slider.value = _value;
    }

    float GetValue() 
    {
        var _value = 0f;
        switch (typeSlider)
        {
            case TypeSlider.AttackPower:
                _value = CharacterManagers.Instance.CharacterSelected.GetCurrentAbilities.strength.attackPower;
                break;
            case TypeSlider.AttackSpeed:
                // Attack speed is shown inverted, so a value of 0.5 is displayed as 2.
                _value = 1/CharacterManagers.Instance.CharacterSelected.GetCurrentAbilities.strength.attackSpeed;
                break;
            case TypeSlider.HealthPoints:
                _value = CharacterManagers.Instance.CharacterSelected.GetCurrentAbilities.vitality.healthPoints;
                break;
            case TypeSlider.RagainHP:
                _value = CharacterManagers.Instance.CharacterSelected.GetCurrentAbilities.vitality.healthRegain;
                break;
            case TypeSlider.Capacity:
                _value =CharacterManagers.Instance.CharacterSelected.GetCurrentAbilities.stamina.staminaPoints;
                break;
            case TypeSlider.RegainStamina:
                _value = CharacterManagers.Instance.CharacterSelected.GetCurrentAbilities.stamina.staminaRegain;
                break;
            case TypeSlider.CostStamina:
                _value = CharacterManagers.Instance.CharacterSelected.GetCurrentAbilities.stamina.cost;
                break;  
            case TypeSlider.RangeAttack:
                _value = CharacterManagers.Instance.CharacterSelected.GetCurrentAbilities.rangeAttack;
                break;                
        }
        return _value;
    }

    /// <summary>
    /// The maximum starts at 0, so if every character's value is zero or negative, the maximum is
    /// 0.
    /// </summary>
    float GetMaxValue(TypeSlider typeSlider)
    {
        var maxValue = 0f;
        for (int i = 0; i < CharacterManagers.Instance.listCharaters.Count; i++)
        {
            var value = 0f;
            switch (typeSlider)
            {
                case TypeSlider.AttackPower:
                    value = CharacterManagers.Instance.listCharaters[i].GetCurrentAbilities.strength.attackPower;
                    break;
                case TypeSlider.AttackSpeed:
                    // This is inverted the same way as in GetValue, so the maximum matches the
                    // displayed scale.
                    value = 1/CharacterManagers.Instance.listCharaters[i].GetCurrentAbilities.strength.attackSpeed;
                    break;
                case TypeSlider.HealthPoints:
                    value = CharacterManagers.Instance.listCharaters[i].GetCurrentAbilities.vitality.healthPoints;
                    break;
                case TypeSlider.RagainHP:
                    value = CharacterManagers.Instance.listCharaters[i].GetCurrentAbilities.vitality.healthRegain;
                    break;
                case TypeSlider.Capacity:
                    value = CharacterManagers.Instance.listCharaters[i].GetCurrentAbilities.stamina.staminaPoints;
                    break;
                case TypeSlider.RegainStamina:
                    value = CharacterManagers.Instance.listCharaters[i].GetCurrentAbilities.stamina.staminaRegain;
                    break;
                case TypeSlider.CostStamina:
                    value = CharacterManagers.Instance.listCharaters[i].GetCurrentAbilities.stamina.cost;
                    break;      
                case TypeSlider.RangeAttack:
                    value = CharacterManagers.Instance.listCharaters[i].GetCurrentAbilities.rangeAttack;
                    break;                
            }
            if (value > maxValue)
            {
                maxValue = value;
            }
        }
        return maxValue;
    }
}

public class UICharacterAbilities : MonoBehaviour
{
    public List<UISliderAbility> listUiSlider;

    /// <summary>
    /// GetMaxValue runs once per slider here. After that, CharacterSelectChange only restarts the
    /// glides.
    /// </summary>
    private void Start()
    {
        for (int i = 0; i < listUiSlider.Count; i++)
        {
            listUiSlider[i].GetMaxValue();
            StopCoroutine(listUiSlider[i].corutineUpdateSlider);
            // A fresh iterator is needed because a finished or stopped one cannot be run again.
            listUiSlider[i].SetCoroutine();
            StartCoroutine(listUiSlider[i].corutineUpdateSlider);
        }
    }

    /// <summary>
    /// The maxima are not recomputed, since they already cover all characters. Each slider glides
    /// from where it stands to the new character's value. This relies on Start having stored an
    /// iterator.
    /// </summary>
    public void CharacterSelectChange() 
    {
        for (int i = 0; i < listUiSlider.Count; i++)
        {
            StopCoroutine(listUiSlider[i].corutineUpdateSlider);
            listUiSlider[i].SetCoroutine();
            StartCoroutine(listUiSlider[i].corutineUpdateSlider);
        }
    }
}
