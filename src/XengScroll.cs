/*
 * Drives one reel. Init stacks five symbol images one Height apart. RunScroll moves the whole reel
 * down by a random whole number of rows, moving items that drop out of view back to the top.
 * GetCenter then stores the chosen symbol's sprite name in Result. XengController starts every
 * reel and polls IsRuning until all have finished.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class XengScroll : MonoBehaviour
{
    /// <summary>
    /// Sprite name picked by GetCenter after a spin. XengController compares these values across
    /// the three reels.
    /// </summary>
    public string Result;
    public bool IsRuning;
    public List<Sprite> Sprites;
    public GameObject ItemPefab;
    public List<RectTransform> ItemsRect;
    public RectTransform RectTransform;

    void Awake()
    {
        RectTransform = GetComponent<RectTransform>();
    }

    /// <summary>
    /// The scene's ItemPefab object becomes item 0, followed by four copies, each shown at native
    /// size. Every item is offset using item 0's height and spaced one Height apart, with item 0 a
    /// row above the rest, so XengController.Height must already be set.
    /// </summary>
    public void Init()
    {
        ItemsRect.Add(ItemPefab.GetComponent<RectTransform>());
        ItemsRect.Add(Instantiate(ItemPefab, transform).GetComponent<RectTransform>());
        ItemsRect.Add(Instantiate(ItemPefab, transform).GetComponent<RectTransform>());
        ItemsRect.Add(Instantiate(ItemPefab, transform).GetComponent<RectTransform>());
        ItemsRect.Add(Instantiate(ItemPefab, transform).GetComponent<RectTransform>());
        ItemsRect[0].GetComponent<Image>().sprite = Sprites[0];
        ItemsRect[1].GetComponent<Image>().sprite = Sprites[1];
        ItemsRect[2].GetComponent<Image>().sprite = Sprites[2];
        ItemsRect[3].GetComponent<Image>().sprite = Sprites[3];
        ItemsRect[4].GetComponent<Image>().sprite = Sprites[4];
        
        ItemsRect[0].GetComponent<Image>().SetNativeSize();
        ItemsRect[1].GetComponent<Image>().SetNativeSize();
        ItemsRect[2].GetComponent<Image>().SetNativeSize();
        ItemsRect[3].GetComponent<Image>().SetNativeSize();
        ItemsRect[4].GetComponent<Image>().SetNativeSize();
        
        ItemsRect[0].anchoredPosition = new Vector2(0, XengController.Height / 2 + ItemsRect[0].sizeDelta.y / 2);
        ItemsRect[1].anchoredPosition = new Vector2(0, -XengController.Height / 2 + ItemsRect[0].sizeDelta.y / 2);
        ItemsRect[2].anchoredPosition = new Vector2(0,
            -XengController.Height * 1 - XengController.Height / 2 + ItemsRect[0].sizeDelta.y / 2);
        ItemsRect[3].anchoredPosition = new Vector2(0,
            -XengController.Height * 2 - XengController.Height / 2 + ItemsRect[0].sizeDelta.y / 2);
        ItemsRect[4].anchoredPosition = new Vector2(0,
            -XengController.Height * 3 - XengController.Height / 2 + ItemsRect[0].sizeDelta.y / 2);
    }

    public void RunScroll(float time)
    {
        // A call during a spin returns at once, so overlapping spin requests cannot stack tweens.
        if (IsRuning)
            return;
        IsRuning = true;
        // The step is one row, truncated to whole units. Integer Random.Range excludes 30, so the
        // reel travels 20 to 29 rows and ends on a row boundary.
        int step = -(int) XengController.Height;
        int rows = Random.Range(20, 30);
        RectTransform.DOAnchorPosY(rows * step, time).SetRelative()
            .OnUpdate(() =>
            {
                foreach (RectTransform item in ItemsRect)
                {
                    // An item falling more than two rows below the reel's origin jumps up five
                    // rows (Height times item count), which keeps the strip endless.
                    if (item.anchoredPosition.y + RectTransform.anchoredPosition.y <
                        -XengController.Height * 2)
                    {
                        item.anchoredPosition += Vector2.up * XengController.Height * ItemsRect.Count;
                    }
                }
            })
            .OnComplete(() =>
            {
                IsRuning = false;
                GetCenter();
            }).SetEase(Ease.InOutSine);
        ;
    }

    public void GetCenter()
    {
        // Items are sorted by local y in ascending order, and the second lowest gives Result.
        // Every item shares the reel's offset, so local order equals screen order.
        List<RectTransform> _lstSortItems =
            ItemsRect.OrderBy(s => s.anchoredPosition.y).ToList();
        Result = _lstSortItems[1].GetComponent<Image>().sprite.name;
    }
}
