/*
 * Tints an item's materials for highlight, blocked and no-surface states, and can restore their
 * saved colors. Init must run first to capture every child renderer's materials and their original
 * colors in parallel lists. The "all chosen" variants walk the relationship tree through the child
 * relationship managers and recolor or restore each child item. The single-item red tint touches
 * only this object. Color.clear serves as the "restore" signal, not as a real tint.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemVisualsManager : MonoBehaviour
{
    private List<Material> materials = new List<Material>();
    private List<Renderer> renderers = new List<Renderer>();
    /// <summary>
    /// Shares its index with materials: originalColors[i] is the color materials[i] had when Init
    /// ran.
    /// </summary>
    private List<Color> originalColors = new List<Color>();

    private Color highlightColor = Color.blue;
    private Color blockedColor = Color.red;
    private Color doesntHaveSurfaceColor = Color.yellow;

    [SerializeField] private Item item;
    [SerializeField] private ItemRelationshipManager itemRelationshipManager;
    private Item Item { get => item; set => item = value; }
    private ItemRelationshipManager ItemRelationshipManager { get => itemRelationshipManager; set => itemRelationshipManager = value; }

    public bool IsHighlighted { get; set; }
    public bool IsYellow { get; set; }

    public void Init()
    {
        SaveMaterialsColorsAndRenderers();
    }

    private void SaveMaterialsColorsAndRenderers()
    {
        foreach (Renderer itemRenderer in GetComponentsInChildren<Renderer>())
        {
            // Renderer.materials returns instanced copies for this renderer, so tinting them
            // leaves shared material assets unchanged.
            foreach (Material mat in itemRenderer.materials)
            {
                materials.Add(mat);
                originalColors.Add(mat.color);
            }

            renderers.Add(itemRenderer);
        }
    }

    public void HighlightOrRestoreAllChosenItems(bool isHighlighted)
    {      
        Color color = isHighlighted ? highlightColor : Color.clear;
        ChangeAllChosenItemsColor(color);
    }

    private void ChangeAllChosenItemsColor(Color color)
    {
        // Because clear means restore, a transparent tint can never be applied through this path.
        if(color == Color.clear)
        {
            RestoreAllChosenItems();
            return;
        }

        for (int i = 0; i < materials.Count; i++)
        {
            materials[i].color = color;
        }

        foreach (var childItemRelationManager in ItemRelationshipManager.ChildItemRelationshipManagers)
        {
            childItemRelationManager.Item.ItemVisualsManager.ChangeAllChosenItemsColor(color);
        }

        // These flags describe only this item. Each child sets its own flags in its recursive
        // call.
        IsHighlighted = color == highlightColor;
        IsYellow = color == doesntHaveSurfaceColor;
    }

    private void RestoreAllChosenItems()
    {      
        Restore();

        foreach (var childItemRelationManager in ItemRelationshipManager.ChildItemRelationshipManagers)
        {
            childItemRelationManager.Item.ItemVisualsManager.RestoreAllChosenItems();
        }

        IsHighlighted = false;
        IsYellow = false;
    }

    public void Restore()
    {
        for (int i = 0; i < materials.Count; i++)
        {
            materials[i].color = originalColors[i];
        }
    }

    public void MakeThisOneItemRedOrRestore(bool isBlocked)
    {
        // A yellow item keeps its yellow tint: both the red tint and its restore are skipped until
        // MakeYellowOrRestoreAllChosenItems(false) clears the yellow.
        if (IsYellow)
        {
            return;
        }

        Color color = isBlocked ? blockedColor : Color.clear;
        ChangeItemColor(color);
    }

    /// <summary>
    /// Unlike ChangeAllChosenItemsColor, this touches only this item and leaves the flags
    /// unchanged.
    /// </summary>
    private void ChangeItemColor(Color color)
    {
        if (color == Color.clear)
        {
            Restore();
            return;
        }

        for (int i = 0; i < materials.Count; i++)
        {
            materials[i].color = color;
        }
    }

    public void MakeYellowOrRestoreAllChosenItems(bool shouldMakeItYellow)
    {
        Color color = shouldMakeItYellow ? doesntHaveSurfaceColor : Color.clear;

        ChangeAllChosenItemsColor(color);
    }
}
