/*
 * Shows how dirty the current egg is as the alpha of this object's UITexture tint, stored in the
 * egg record held by mpueggps on MainPageUseMainFlow. init must run before Update because it finds
 * gfc, loads the stored alpha into countalpha and applies it. CleanEgg lowers the record's alpha,
 * and SaveAlpha asks gfc to persist it. Update sets isDrag while the left button is down, the
 * requested egg has used the clear cloth and no item is being dragged to it, and clears it on
 * release.
 */
using UnityEngine;

public class EggPanelCleanEffect : MonoBehaviour 
{
    int ClearArea = 100;
    float adjustValue = 0.05f;
    public MainPageUseMainFlow gfc;
    public Texture2D sourceTex;
    public Texture2D destTex;
    public int countalpha;
    Color32[] pix;
    Color[] replaceColor;
    public bool isDrag = false;

	public void init() {
		gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
        countalpha = gfc.mpueggps.tmpEggRecord.getCleanAlpha();
        UpdateClearAlphaToTexture();
        Debug.Log("countalpha: " + countalpha);
        isDrag = false;
	}
	
    void Update()
	{
		if (gfc.mpueggps.CanBorn == false && gfc.mpueggps.RunUpdate)
        {
            if (Input.GetMouseButton(0) && gfc.class_egg.getEggList(gfc.mpueggps.RequestingEggIndex).getBoolUsedItemClearCloth() 
				&& gfc.mpueggps.CheckDraggingItemToEgg() == false)
            {
                isDrag = true;
            }
            if (Input.GetMouseButtonUp(0))
            {
                if (isDrag)
                {
                    isDrag = false;
                }
            }
        } 
	}
    public void SaveAlpha()
    {
        gfc.SaveTmpData();
    }
    public void CleanEgg()
    {
        if (gfc.mpueggps.tmpEggRecord.getBoolUsedItemClearCloth())
        {
            // Each call removes 5 and clamps at 0, so 12 becomes 7, then 2, then 0. Alpha 0 hides
            // the texture.
            countalpha = System.Math.Max(countalpha - 5, 0);
            gfc.mpueggps.tmpEggRecord.setCleanAlpha(countalpha);
            UpdateClearAlphaToTexture();
        }
    }
    void UpdateClearAlphaToTexture()
    {
        // The alpha is read back from the record, not from countalpha.
        GetComponent<UITexture>().color = new Color32(255,255,255, (byte) gfc.mpueggps.tmpEggRecord.getCleanAlpha());
    }
    void Touch()
    {
    }
    void CircleCleanBlush(Texture2D tex, int cx, int cy)
    {
    }
}
