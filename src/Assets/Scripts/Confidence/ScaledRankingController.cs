/*
 * Shows answers in a fixed-order list and adds one knob per list element down a vertical slide
 * area, where a knob's height is read back as a rank from 0 at the top to 1 at the bottom.
 * OnEnable must run before Init, because Init uses the list controller and knob prefab it loads.
 * Each frame, Update rereads every knob's rank and bounds each knob by its neighbours, so adjacent
 * ranks keep at least minRankingDifference apart. GetAnswers returns the ranks in list order, and
 * Reset destroys the knobs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI.Extensions;

public class ScaledRankingController : MonoBehaviour
{
    public float minRankingDifference;
    public RectTransform slideArea;
    public Transform sliderParent;
    public int numItems;
    private ListController listController;
    private GameObject knobPrefab;
    List<GameObject> sliders = new List<GameObject>();

    private void OnEnable()
    {
        listController = GetComponentInChildren<ListController>();
        knobPrefab = Resources.Load("Confidence Slider") as GameObject;
    }
    public void Init(List<string> answerStrings)
    {
        numItems = answerStrings.Count;
        listController.Init(answerStrings, false, false);
        GetComponentInChildren<ReorderableList>().IsDraggable = false;
        CreateSliders();

    }

    private void CreateSliders()
    {
        List<ListElement> elements = listController.GetListElements();
        for (int i =0; i <elements.Count; i++)
        {
            // Freezes the ends and the even indices except the second-to-last: with 5 elements, 0,
            // 2 and 4 are frozen; with 4, 0 and 3 are.
            bool freeze = i == 0 || i == elements.Count - 1 || (i % 2 == 0 && i != elements.Count - 2 );
            // Starting ranks are evenly spaced: 5 elements give 0, 0.25, 0.5, 0.75 and 1.
            GameObject s = CreateSlider(freeze, elements[i].gameObject, (float)i / (elements.Count - 1));
            sliders.Add(s);
        }

    }

    private GameObject CreateSlider(bool freeze, GameObject linkedObject, float fracRank)
    {
        GameObject sliderInstance = Instantiate(knobPrefab, sliderParent);
        Knob knob = sliderInstance.GetComponent<Knob>();
        knob.Init(freeze, linkedObject, this);
        Vector3 spawnLocation = GetLocationFromRank(fracRank);
        knob.transform.position = new Vector3(slideArea.position.x, spawnLocation.y);
        
        return sliderInstance;

    }

    public Vector3 GetLocationFromRank(float rank)
    {
        // Maps rank 0 to the rect's top (yMax) and rank 1 to its bottom (yMin), then converts to
        // world space.
        return slideArea.TransformPoint(0, (1-rank)*(slideArea.rect.yMax - slideArea.rect.yMin) + slideArea.rect.yMin, 0);
    }

    public float GetScaledRank(GameObject g)
    {
        return GetScaledRank(g.transform.position);
    }
    public float GetScaledRank(Vector3 location)
    {
        // Inverse of GetLocationFromRank: a knob at yMin gives 1, at yMax gives 0.
        return 1- ((slideArea.InverseTransformPoint(location).y - slideArea.rect.yMin) / (slideArea.rect.yMax - slideArea.rect.yMin) );
    }

    public List<float> GetAnswers()
    {
        List<float> conf = new List<float>();
        foreach (GameObject s in sliders)
        {
            conf.Add(GetScaledRank(s));
        }
        Debug.Log("Creatd Scaled Rankings: " + DebugLogUtils.ListToItemizedString(conf));
        return conf;

    }

    public void Reset()
    {
        foreach (GameObject s in sliders)
        {
            Destroy(s);
        }
        sliders.Clear();
    }

    private void Update()
    {
        UpdateMinMaxValues();
    }

    private void UpdateMinMaxValues()
    {
        // All ranks are refreshed first, so the neighbour bounds below use this frame's positions.
        foreach (GameObject s in sliders)
        {
            s.GetComponent<Knob>().rank = GetScaledRank(s);
        }

        
        for (int i = 0; i < sliders.Count; i++)
        {
            Knob k = sliders[i].GetComponent<Knob>();
            // Here max is the lower rank bound: the knob above's rank plus the gap, or 0 for the
            // first knob; min is the knob below's rank minus the gap, or 1 for the last.
            float max = i > 0 ? sliders[i - 1].GetComponent<Knob>().rank + minRankingDifference : 0;
            float min = i < sliders.Count- 1  ? sliders[i + 1].GetComponent<Knob>().rank - minRankingDifference : 1;
            k.SetMinMaxRank(max, min);
        }
    }
}
