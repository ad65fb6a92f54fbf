/*
 * Fills a menu with one LevelButton per level in its category. Init asks LevelLoader for that
 * category's levels, instantiates the prefab under this transform for each level and registers the
 * button with the FlowGridLayout on the same object.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class CategoryMenu : MonoBehaviour
{
    [SerializeField] private int category;
    [SerializeField] private LevelButton _buttonPrefab;

    public int ID
    {
        get { return category; }
    }

    // Use this for initialization
    public void Init(bool locked, bool unlockNow)
    {
        List<Level> collection = LevelLoader.GetLevelsByCategory(category);

        LevelButton button;
        // Without a FlowGridLayout on this object no buttons are created at all, and an unknown
        // category yields an empty list and likewise none.
        FlowGridLayout flowGridLayout = GetComponent<FlowGridLayout>();

        if (flowGridLayout != null)
        {
            for (int i = 0; i < collection.Count; i++)
            {
                button = Instantiate(_buttonPrefab, transform);
                // i is the level's position within its category list, not the level's id column.
                button.Init(category, i, locked, unlockNow);

                flowGridLayout.AddItem(button.GetComponent<RectTransform>()); //... und in das Layout aufnehmen
            }
        }
    }
}
