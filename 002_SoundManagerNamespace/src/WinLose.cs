using System.Collections;
using UnityEngine;

public class WinLose : MonoBehaviour
{
    public IEnumerator CloseNewUnitGraphic()
    {
        yield break;
    }
}
