/*
 * Holds Animator parameter IDs computed once with Animator.StringToHash, so callers can pass ints
 * instead of strings to Animator setters. The first read of Instance creates a GameObject that
 * persists across scenes, adds this component and fills every field. The fields are grouped into
 * UI and Character regions and are plain public ints. They get their values only through the
 * Instance path.
 */
using UnityEngine;

public class HashIDs : MonoBehaviour
{
    private static HashIDs instance = null;
    public static HashIDs Instance
    {
        get
        {
            if (instance == null)
            {
                // Persists across scene loads, so the hashes are computed once per run.
                instance = new GameObject("HashIDs").AddComponent<HashIDs>();
                DontDestroyOnLoad(instance.gameObject);
                instance.InitalHashIDs();
            }
            return instance;
        }
    }

    private void InitalHashIDs()
    {
        // Each string must match the Animator parameter name exactly, including case, e.g.
        // "IsJump" rather than "isJump"; a mismatch yields a hash no parameter has.
        UIHomeTrigger = Animator.StringToHash("home");
        UISelectCharacterTrigger = Animator.StringToHash("selectCharacter");    
        UISelectMapTrigger = Animator.StringToHash("selectMap");
        UIGamePlayTrigger = Animator.StringToHash("gameplay");
        UIPauseTriger = Animator.StringToHash("pause");
        UIGameOverTrigger = Animator.StringToHash("gameover");
        UIVictoryTrigger = Animator.StringToHash("victory");
        UIBackTrigger = Animator.StringToHash("back");
        UIWeaponUpgrade = Animator.StringToHash("Upgrade");
        UIWeaponFinalUpgrade = Animator.StringToHash("FinalUpgrade");
        UIShopBool = Animator.StringToHash("shop");

        JumpBool = Animator.StringToHash("IsJump");
        RunBool = Animator.StringToHash("IsRun");
        AttackTrigger = Animator.StringToHash("Attack");
        GetHurtTrigger = Animator.StringToHash("GetHurt");
        DeadTrigger = Animator.StringToHash("Dead");
        DetectTrigger = Animator.StringToHash("Detect");
        ThrowTrigger = Animator.StringToHash("Throw");
        ChangeWeaponTrigger = Animator.StringToHash("Change");
        IntegerDirectShot = Animator.StringToHash("DirectShot");
        IntegerTypeWeapon = Animator.StringToHash("TypeWeapon");
    }

    #region UI
    public int UIHomeTrigger;
    public int UISelectCharacterTrigger;
    public int UIBackTrigger;
    public int UISelectMapTrigger;
    public int UIGamePlayTrigger;
    public int UIPauseTriger;
    public int UIGameOverTrigger;
    public int UIVictoryTrigger;
    public int UIWeaponUpgrade;
    public int UIWeaponFinalUpgrade;
    public int UIShopBool;
    #endregion

    #region Character
    public int JumpBool;
    public int RunBool;
    public int AttackTrigger;
    public int GetHurtTrigger;
    public int DeadTrigger;
    public int DetectTrigger;
    public int ThrowTrigger;
    public int ChangeWeaponTrigger;
    public int IntegerDirectShot;
    public int IntegerTypeWeapon;
    #endregion
}
