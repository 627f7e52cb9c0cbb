/*
 * Lays dots along a DOTweenPath from a context-menu command and files each dot under a level
 * item's Dots list on the map page. At runtime, enabling the object only resets the scale of the
 * existing child dots.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class CreateLine : MonoBehaviour
{
    public GameObject ItemPrefab;
    public int NumDot = 100;
    public DOTweenPath Path;
    Vector3 vt_scale;
    private void Awake()
    {
        vt_scale = new Vector3(0.4f, 0.4f, 0.4f);
    }
    private void OnEnable()
    {
        ActiveDot();
    }
    IEnumerator ActiveItemConnect()
    {
        foreach (Transform item in transform)
        {
            item.transform.gameObject.SetActive(false);
        }
        foreach (Transform item in transform)
        {
            item.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
            item.transform.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.0001f);
        }
        yield return null;
    }
    void ActiveDot()
    {
        // Resets every child dot to 0.4 scale each time the object is enabled.
        foreach (Transform item in transform)
        {
            item.transform.localScale = vt_scale;
            if (item.gameObject.activeInHierarchy)
            {
                item.transform.gameObject.SetActive(true);
            }
        }
    }
    [ContextMenu("Update Line")]
    public void UpdateLine()
    {
        ArcadeMapPage map = FindObjectOfType<ArcadeMapPage>();
        // Earlier dots are removed first, so repeated runs do not stack duplicates.
        GameHelper.DeleteDestroyImmediateAllChilds(transform);
        float scale = 0;
        // Placing the transform on the first waypoint makes the sampled path start there.
        Path.transform.position = Path.wps[0];
        Tween tween = Path.transform.DOPath(Path.wps.ToArray(), 20, PathType.Linear, PathMode.Full3D);
        // The tween is built only to query points, and ForceInit makes its path data ready for
        // PathGetPoint.
        tween.ForceInit();
        //i = dot // index = Item lv
        int index = 0;
        map.Items[index].Dots.Clear();
        for (int i = 0; i < NumDot; i++)
        {
            
            // Samples evenly spaced fractions: with NumDot 100 they run 0, 0.01 … 0.99, so the
            // path's end point is never sampled.
            Vector3 pos = tween.PathGetPoint((float)i / NumDot);
            // Dots stay with the current item until a sample rises above the next item's world y.
            // The index then moves up by one and that item's list is cleared before filling.
            if(index+1< map.Items.Count)
            {
                if (map.Items[index + 1].transform.position.y < pos.y)
                {
                    index++;
                    map.Items[index].Dots.Clear();
                }
            }          
            Debug.Log(pos);
            GameObject point = Instantiate(ItemPrefab);
            point.transform.parent = this.transform;
            point.transform.localScale = Vector3.one * 0.4f;
            // Z is zeroed so every dot sits on the canvas plane.
            pos.z = 0;
            point.transform.position = pos;
            map.Items[index].Dots.Add(point.GetComponent<UnityEngine.UI.Image>());
        }
        tween.ForceInit();
    }
    [ContextMenu("Delete all line")]
    void DeleteAllLine()
    {
        GameHelper.DeleteDestroyImmediateAllChilds(transform);
    }
}
