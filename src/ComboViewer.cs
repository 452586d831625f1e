using UnityEngine;

/// <summary>
/// Counts hit streaks: every ZOMBIE_GETHURT adds one and RESET_COMBO (an attack that hit nothing)
/// ends the streak. MaxCombo, the longest streak of the run, is read by the game-over screen.
/// </summary>
public class ComboViewer : MonoBehaviour
{
    private int currentCombo;

    System.Action<Component, object> OnReceiveEventHitRef;
    System.Action<Component, object> OnReceiveEventMissRef;

    public int MaxCombo { get; private set; }

    private void Awake()
    {
        OnReceiveEventHitRef = (Component sender, object param) => { AddHit(); };
        OnReceiveEventMissRef = (Component sender, object param) => { currentCombo = 0; };
    }

    private void OnEnable()
    {
        this.RegisterListener(EventID.ZOMBIE_GETHURT, OnReceiveEventHitRef);
        this.RegisterListener(EventID.RESET_COMBO, OnReceiveEventMissRef);
    }

    private void OnDisable()
    {
        EventGameHandleExtension.UnRegistListener(EventID.ZOMBIE_GETHURT, OnReceiveEventHitRef);
        EventGameHandleExtension.UnRegistListener(EventID.RESET_COMBO, OnReceiveEventMissRef);
    }

    private void AddHit()
    {
        currentCombo++;
        if (currentCombo > MaxCombo)
        {
            MaxCombo = currentCombo;
        }
    }
}
