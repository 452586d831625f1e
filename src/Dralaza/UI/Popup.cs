using UnityEngine;

namespace Dralaza.UI
{
    /// <summary>
    /// A popup panel: callers show it with gameObject.SetActive(true); Close hides it.
    /// </summary>
    public class Popup : MonoBehaviour
    {
        public void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
