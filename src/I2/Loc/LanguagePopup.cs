/*
 * Holds only a LanguageSource reference assigned in the Inspector.
 */
using UnityEngine;

namespace I2.Loc
{
    public class LanguagePopup : MonoBehaviour
    {
        public LanguageSource Source;
    }
}
