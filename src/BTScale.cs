/*
 * Resizes this UI element every frame to its real width and height, both scaled by the smaller of
 * two ratios taken from the parent's size.
 */
using UnityEngine;
using UnityEngine.UI;

public class BTScale : MonoBehaviour
{
    public  RectTransform parentsize;
	public float realwidth;
	public float realheight;
    void Update()
    {
        float widthRatio = parentsize.rect.width / 1032;
        float heightRatio = parentsize.rect.height / 600;
        float ratio = 0;
        // The smaller ratio wins, so aspect is kept: a 516 by 600 parent gives ratios 0.5 and 1,
        // and both sizes are halved.
        if (widthRatio < heightRatio)
        {
			
            ratio = widthRatio;
        }else ratio = heightRatio ;
			gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(realwidth * ratio, realheight * ratio);
    }

}
