/*
 * Enables the upgrade buttons the player can afford and applies bought upgrades. RecheckElement
 * compares each button's price with a coin amount. ProcessUpgradeAbilities spends the coins,
 * raises attack, max HP or max stamina by an amount that grows every ten purchases, and shows the
 * gain as a floating number at the player's position.
 */
using UnityEngine;

public class UIUpgradeAbilitiesManager : MonoBehaviour
{
    public UIUpgradeAbilitiesElement[] elements;
    public GameObject prefabApText;
    public GameObject prefabHpText;
    public GameObject prefabStText;

    Transform playerTranform;
    RewardPlayerController rewardController;
    AbilityCharacterController abilitiesCharacterController;

    void Awake()
    {
        abilitiesCharacterController = FindObjectOfType<AbilityCharacterController>();
        rewardController = FindObjectOfType<RewardPlayerController>();
    }
    void Start()
    {
        // Starting at 0 coins enables only buttons whose price is 0 or less.
        RecheckElement(0);
        // Cached here, so the text spawn in ProcessUpgradeAbilities needs Start to have run.
        playerTranform = GameManager.Instance.Player.transform;
    }

    public void RecheckElement(int currentCoin)
    {
        for (int i = 0; i < elements.Length; i++)
        {
            if (elements[i].CurrentCost <= currentCoin)
            {
                elements[i].ActiveButton();
            }
            else
            {
                elements[i].DeactiveButton();
            }
        }
    }

    public void ProcessUpgradeAbilities(TypeUpgradeAbilities typeUpgrade, int cost, int numberUpgrade)
    {
        rewardController.CurrentCoin -= cost;
        // Base step is 1 for purchases 1–9, 2 for 10–19, and so on; e.g. the 12th purchase gives
        // 2, so +20 attack, +100 HP or +40 stamina.
        int addNumber = numberUpgrade / 10 + 1;
        
        GameObject prefabNumber = null;

        switch (typeUpgrade)
        {
            case TypeUpgradeAbilities.AP:
                addNumber = addNumber * 10;
                abilitiesCharacterController.ChangeAttackPower(addNumber);
                prefabNumber = prefabApText;
                break;
            case TypeUpgradeAbilities.Hp:
                addNumber *= 50;
                abilitiesCharacterController.ChangeMaxHp(addNumber);
                prefabNumber = prefabHpText;
                break;
            case TypeUpgradeAbilities.ST:
                addNumber *= 20;
                abilitiesCharacterController.ChangeMaxStamina(addNumber);
                prefabNumber = prefabStText;
                break;
        }

        // Drops z to 0 while keeping the player's x and y; the y is also passed to the text.
        Vector3 spawnPosition = new Vector3(playerTranform.position.x, playerTranform.position.y);
        TextNumber boostNumber = SmartPool.Spawn(prefabNumber, spawnPosition, Quaternion.identity).GetComponent<TextNumber>();
        boostNumber.InitialDigit(addNumber, playerTranform.position.y);
    }

}
