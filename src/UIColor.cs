/*
 * Pairs a color category with a Unity Color. The Serializable attribute lets Unity save these
 * pairs when they are held in serialized fields.
 */
using UnityEngine;

public enum ColorCategory
{
    BACKGROUND,
    BUTTON,
    PANEL,
    TEXT,
    TEXT_HIGHLIGHT,
    DANGER,
    WARNING,
    INFO,
    SUCCESS
}

[System.Serializable]
public class UIColor
{
    public ColorCategory Category;
    public Color Color;

    public UIColor(ColorCategory category, Color color)
    {
        Category = category;
        Color = color;
    }
}
