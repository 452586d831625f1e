/*
 * Plays a pickup message whose text and colour depend on the reward type.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITextItemPickUp : MonoBehaviour
{
	public Color coinColor;
	public Color gemColor;
	public Color healthColor;
	public Color staminaColor;
	public Color supportRocketColor;
    public Text textDisplay;
	public Animator anim;

	public void ShowTextRewardItems (TypeReward typeReward,int value = 0) {
		anim.SetTrigger("Appear");
		// Only coin and gem messages use value. A type not listed keeps the previous text and
		// colour, but the Appear trigger still fires.
		switch (typeReward)
		{
			case TypeReward.Coin:
				textDisplay.color = coinColor;
				textDisplay.text = value + " coins";
				break;
			case TypeReward.Gem:
				textDisplay.color = gemColor;
				textDisplay.text = value + " gems";
				break;
			case TypeReward.FullHealth:
				textDisplay.color = healthColor;
				textDisplay.text = "Recover health";
				break;
			case TypeReward.FullStamina:
				textDisplay.color = staminaColor;
				textDisplay.text = "Recover stamina";
				break;
			case TypeReward.SupportRocket:
				textDisplay.color = supportRocketColor;
				textDisplay.text = "Support Rocker";
				break;

		}
	}
}
