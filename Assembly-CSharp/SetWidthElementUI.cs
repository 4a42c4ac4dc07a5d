using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SetWidthElementUI : MonoBehaviour
{
    private RectTransform rectTransform;
    public RectTransform parentCanvasRectTransform;
    
    public float desiredScreenWidth;
    
    // Start is called before the first frame update
    void Start()
    {
        // Started by name as a string, so renaming the coroutine breaks this call silently.
        StartCoroutine("SetWidth");
    }
    
    private IEnumerator SetWidth()
    {
        // need to wait a frame because parent width is not generated instantly
        yield return new WaitForEndOfFrame();
        
        rectTransform = GetComponent<RectTransform>();
        float parentWidth = parentCanvasRectTransform.rect.width;

        // desiredScreenWidth is a fraction of the parent width. For example, 0.5 on a 1080 wide
        // canvas gives 540. The height is kept.
        rectTransform.sizeDelta = new Vector2(parentWidth * desiredScreenWidth, rectTransform.rect.height);
    }
}
