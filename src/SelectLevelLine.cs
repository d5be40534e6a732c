/*
 * Hands the shared GameController to every level cell in this row, so each cell can later load
 * scenes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectLevelLine : MonoBehaviour
{
    public List<SelectLevelLineItem> levelLineItems;
    public void Init(GameController gameController)
    {
        foreach (var item in levelLineItems)
        {
            item.InIt(gameController);
        }
    }
}
