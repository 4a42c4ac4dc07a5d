using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    public Animator animator;

    /// <summary>
    /// Resume leaves "hide" set, so the menu clears it each time it is shown again.
    /// </summary>
    private void OnEnable()
    {
        animator.SetBool("hide", false);
    }
}
