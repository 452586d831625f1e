/*
 * Keeps one persistent instance that answers the Escape key with a native quit dialog, pausing
 * time while the dialog is open. Yes quits the application; No closes the dialog and resumes the
 * game only if it was running before the dialog opened.
 */
using UnityEngine;
public class QuitPopUpController : MonoBehaviour
{
    bool isPause;
    bool isActive;
    public static QuitPopUpController Instance { get; private set; }

    void Awake()
    {
        // A second copy, e.g. from reloading the scene that holds it, destroys itself so the first
        // one stays.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    void Update()
    {
        // isActive blocks a second dialog while one is open.
        if (Input.GetKeyDown(KeyCode.Escape) && !isActive)
        {
            isActive = true;

            MobileNativeDialog dialog = new MobileNativeDialog("Warning", "Do you want to quit game ?");

            // Remembers whether time was already stopped, so closing the dialog does not resume a
            // game paused elsewhere.
            if (Time.timeScale == 0)
            {
                isPause = true;
            }
            else
            {
                isPause = false;
                Time.timeScale = 0;
            }

            dialog.OnComplete += OnDialogClose;
        }
    }

    void OnDialogClose(MNDialogResult result)
    {
        MNAndroidNative.dismissDialog();
        switch (result)
        {
            case MNDialogResult.YES:
                Application.Quit();
                break;
            case MNDialogResult.NO:
                isActive = false;
                if (!isPause)
                {
                    GameManager.Instance.ResumeGame();
                }
                break;
        }
    }
}
