/*
 * Handles an OnClick message, such as the one SimpleButton sends. It switches to Language only
 * when LocalizationManager reports that language as available.
 */
using UnityEngine;

namespace I2.Loc
{
    public class dfSetLanguage : MonoBehaviour
    {
        public string Language;

        void OnClick()
        {
            if (LocalizationManager.HasLanguage(Language, true, true))
            {
                LocalizationManager.CurrentLanguage = Language;
            }
        }
    }
}
