// Stand-in for BJSYGameCore.UI's UIHelper: keeps a list of items, copied from a template, at the wanted count.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BJSYGameCore.UI
{
    public static class UIHelper
    {
        /// <summary>
        /// Copies the template under root until there are count items and destroys the extra ones from the end,
        /// running onCreate and onRemove once for each; then updates every item by its index.
        /// </summary>
        public static void updateList(RectTransform root, RectTransform template, List<RectTransform> items, int count,
            Action<int, RectTransform> update, Action<RectTransform> onCreate, Action<RectTransform> onRemove)
        {
            while (items.Count < count)
            {
                var item = Object.Instantiate(template, root);
                item.gameObject.SetActive(true);
                items.Add(item);
                onCreate?.Invoke(item);
            }
            while (items.Count > count)
            {
                var item = items[items.Count - 1];
                items.RemoveAt(items.Count - 1);
                onRemove?.Invoke(item);
                Object.Destroy(item.gameObject);
            }
            for (int i = 0; i < count; i++) update?.Invoke(i, items[i]);
        }
    }
}
