/*
 * Relays an animation's completion to the assigned free gift screen, if any.
 */
using UnityEngine;

public class cGiftAnimationTrigger : MonoBehaviour
{
    public cFreeGiftScreen m_FreeGiftScreen;

    public void AnimationComplete() {
        if( m_FreeGiftScreen != null ) {
            m_FreeGiftScreen.AnimationCompleted();
        }
    }
}
