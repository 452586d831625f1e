/*
 * A potion button that shows its stock and sends clicks to UIPotionManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPotionController : MonoBehaviour
{
	public TypePotion typePotion;
	public Button button;
	public UISpriteTextDisplay displayQuantifyPotion;

	/// <summary>
	/// The setter keeps the count at zero or above and refreshes the number. It also makes the
	/// button uninteractable at zero, which is what stops use at zero.
	/// </summary>
	public int CurrentQuantify {
		get {
			return currentQuantify;
		}
		set {
			currentQuantify = Mathf.Clamp(value,0,int.MaxValue);
			displayQuantifyPotion.DisplayNumber(currentQuantify);

			if (currentQuantify==0) {
				DeactiveButton();
			}
			else {
				ActiveButton();
			}
		}
	}

	UIPotionManager uiPotionManager;

	private int currentQuantify;

	void Awake () {
		button.onClick.AddListener(OnButtonClick);
		uiPotionManager = FindObjectOfType<UIPotionManager>();
	}

	void OnButtonClick () {
		// Clicks after the player has died are ignored.
		if(GameManager.Instance.isPlayerDie){
			return;
		}
		uiPotionManager.ProcessPotion(typePotion);
    }

	void ActiveButton () {
		button.interactable = true;
	}
	
	void DeactiveButton () {
		button.interactable = false;
	}
}
