/*
 * Tints with the color field every Image under a given transform whose main texture is named
 * "stick" or "stickround". OnValidate previews this on its own transform in the editor, and
 * UpdateStickmanArmor applies it to another character's matching transform.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class StickmanColorChange : MonoBehaviour
{
    public int order;
    public Color color;
    public bool validate;

    private void Start()
    {
    }

    private void OnValidate()
    {
        if (Application.isEditor)
        {
            // Inspector edits recolor the object immediately.
            this.ApplyColor(transform);
        }
    }

    public void ApplyColor(Transform transform)
    {
        // Inactive images are included; the texture-name filter leaves the other images untouched.
        foreach (Image image in from x in transform.GetComponentsInChildren<Image>(true)
                                where x.mainTexture.name.Equals("stickround") || x.mainTexture.name.Equals("stick")
                                select x)
        {
            image.color = this.color;
        }
    }
}
