/*
 * Builds the stage list and switches between it and the level map. curStage holds the zero-based
 * index of the last stage chosen, which the result panels use to reopen that stage's levels.
 */
using System.Collections.Generic;
using UnityEngine;


public class ShowStage : MonoBehaviour
{
    public static ShowStage ins;
    public Sprite unlockFrame;
    public Sprite lockFrame;
    public Color lockColor;
    public Color unlockColor;
    public RectTransform content;
    public GameObject prefab;
    private List<StageUI> items;
    public GameObject stageMap;
    public ShowLevel showLevel;
    public int curStage;
    public int size = 10;

    private void Awake()
    {
        ins = this;
        ShowLevel.ins = showLevel;
        items = new List<StageUI>();
    }

    private void OnEnable()
    {
        // Stage cards are instantiated only on the first enable. Later enables rerun SetUp so lock
        // states follow new campaign progress.
        if (items.Count == 0)
        {
            for (int i = 0; i < size; i++)
            { 
                GameObject stageObject = Instantiate(prefab, content);              
                StageUI stage = stageObject.GetComponent<StageUI>();
                stage.SetUp(i + 1);
                items.Add(stage);
            }
        }
        else
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].SetUp(i + 1);
            }
        }
    }

    public void ShowStageMap()
    {
        stageMap.SetActive(true);
    }

    /// <summary>
    /// Called with the zero-based stage index.
    /// </summary>
    public void HideStageMap(int index)
    {
        curStage = index;
        stageMap.SetActive(false);
    }
}
