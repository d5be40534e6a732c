// Stand-in for SuperScrollView's LoopListView2 and LoopListViewItem2: a virtual list that shows a
// fixed window of 6 rows and asks the game's getter for each row it shows, recycling the items.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SuperScrollView
{
    public class LoopListViewItem2 : MonoBehaviour
    {
        internal string prefabName;

        public bool IsInitHandlerCalled { get; set; }
    }

    public class LoopListView2 : MonoBehaviour
    {
        const int ShownRows = 6;
        readonly List<LoopListViewItem2> shown = new List<LoopListViewItem2>();
        readonly List<LoopListViewItem2> recycled = new List<LoopListViewItem2>();
        Func<LoopListView2, int, LoopListViewItem2> getItem;
        int itemCount;
        int firstIndex;

        public void InitListView(int itemTotalCount, Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex)
        {
            getItem = onGetItemByIndex;
            itemCount = itemTotalCount;
            ShowFrom(0);
        }

        // A recycled item of that view if one is free, else the view built under the list.
        public LoopListViewItem2 NewListViewItem(string itemPrefabName)
        {
            recycled.RemoveAll(i => !i);
            LoopListViewItem2 item = recycled.Find(i => i.prefabName == itemPrefabName);
            if (item != null)
            {
                recycled.Remove(item);
                item.gameObject.SetActive(true);
                return item;
            }
            GameObject go = Views.Build(itemPrefabName, transform, gameObject.isLive);
            if (go == null)
            {
                return null;
            }
            item = go.GetComponent<LoopListViewItem2>() ?? go.AddComponent<LoopListViewItem2>();
            item.prefabName = itemPrefabName;
            return item;
        }

        public void SetListItemCount(int itemCount, bool resetPos = true)
        {
            this.itemCount = itemCount;
            ShowFrom(resetPos ? 0 : firstIndex);
        }

        public void RefreshAllShownItem()
        {
            ShowFrom(firstIndex);
        }

        /// <summary>
        /// The offset is ignored in this stub and the item just becomes the first shown row, while
        /// SuperScrollView scrolls the panel so the item sits that far from the top.
        /// </summary>
        public void MovePanelToItemIndex(int itemIndex, float offset)
        {
            ShowFrom(itemIndex);
        }

        void ShowFrom(int index)
        {
            firstIndex = Math.Max(0, Math.Min(index, itemCount - 1));
            foreach (LoopListViewItem2 item in shown)
            {
                if (item)
                {
                    item.gameObject.SetActive(false);
                    recycled.Add(item);
                }
            }
            shown.Clear();
            for (int row = firstIndex; getItem != null && row < itemCount && row < firstIndex + ShownRows; row++)
            {
                LoopListViewItem2 item = getItem(this, row);
                if (item)
                {
                    shown.Add(item);
                }
            }
        }
    }
}
