/*
 * Each frame, fills the parent's health bar with current / max / numbToDivideHealthBy; e.g. 50 of
 * 100 with divisor 2 gives 0.25.
 */
using UnityEngine;

public class SentryHealthbar : MonoBehaviour
{
    private Health healthScript;
    
    public UnityEngine.UI.Image healthBarImg;
    public int numbToDivideHealthBy;

    void Awake()
    {
        healthScript = transform.parent.GetComponent<Health>();
    }

    // Update is called once per frame
    void Update()
    {
        healthBarImg.fillAmount = (float)healthScript.myStructureHealth.currentHealthStat / healthScript.myStructureHealth.statMaxHealth / numbToDivideHealthBy;
    }
}
