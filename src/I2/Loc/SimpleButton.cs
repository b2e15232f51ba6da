/*
 * Sends OnClick to this GameObject's components when the mouse is released. No component has to
 * handle it.
 */
using UnityEngine;

namespace I2.Loc
{
    public class SimpleButton : MonoBehaviour
    {
        public void OnMouseUp()
        {
            gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }
}
