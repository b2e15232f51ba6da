/*
 * Moves to the next language every three seconds. The first switch comes three seconds after
 * Start, and each call schedules the next one with Invoke.
 */
using UnityEngine;

namespace I2.Loc
{
    public class ToggleLanguage : MonoBehaviour
    {

        void Start()
        {
            Invoke("test", 3);
        }

        void test()
        {
            var languages = LocalizationManager.GetAllLanguages();
            int pos = languages.IndexOf(LocalizationManager.CurrentLanguage);
            // If the current language is not in the list, the cycle starts at the first entry.
            // Otherwise it wraps around: index 2 of 3 languages goes to index 0.
            if (pos < 0) pos = 0; else pos = (pos + 1) % languages.Count;
            LocalizationManager.CurrentLanguage = languages[pos];
            Invoke("test", 3);
        }
    }
}
