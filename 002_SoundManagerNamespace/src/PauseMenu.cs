using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    public Animator animator;
}
