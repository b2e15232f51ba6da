/*
 * Replaces the {PLAYER_COLOR} placeholder in the current main translation with the translated
 * "Color/Red" term. A null or empty translation is left as it is.
 */
using UnityEngine;

namespace I2.Loc
{
    public class CallbackNotification : MonoBehaviour
	{
        public void OnModifyLocalization()
        {
            if (string.IsNullOrEmpty(Localize.MainTranslation))
                return;
            
            string color = LocalizationManager.GetTermTranslation("Color/Red");
            Localize.MainTranslation = Localize.MainTranslation.Replace("{PLAYER_COLOR}", color);
        }
    }
}
