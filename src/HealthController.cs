/*
 * Tracks health between 0 and MaxHealth, raising OnHealthChange on each change and OnStateDead on
 * reaching 0; health refills on every enable.
 */
using UnityEngine;

public class HealthController : MonoBehaviour
{

	public event System.Action OnStateDead;
	public event System.Action<int> OnHealthChange;

	public int MaxHealth;
	public bool isProtected = false;

	protected int currentHealth;
	public int CurrentHealth {
		get {
			return currentHealth;
		}
		set {
			// Once health is 0, every later set is ignored, so OnStateDead fires once per life
			// until ResetHealth runs.
			if (currentHealth == 0)
			{
				return;
			}

			if (!isProtected && value != currentHealth) {
				// E.g. 150 with MaxHealth 100 becomes 100; while isProtected the value stays as it
				// was.
				currentHealth = Mathf.Clamp(value, 0, MaxHealth);
				if (OnHealthChange != null) {
					OnHealthChange(currentHealth);
				}
			}

			if (currentHealth == 0 && OnStateDead != null) {
				OnStateDead();
			}
		}
	}

	public void ResetHealth() {
		currentHealth = MaxHealth;
	}
	void OnEnable()
	{
		ResetHealth();
	}

}
