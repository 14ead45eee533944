/*
 * On each enable, tints the single Image, every Image in the array and the SpriteRenderer with the
 * world theme's thumbs color. The alpha is taken from the inspector value, and red, green and blue
 * are lightened by a fixed offset.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixmefen.Utils;
using System;

public class ApplyColorTheme : MonoBehaviour
{

    public Image image;
    public Image[] images;
    public SpriteRenderer spriteRenderer;
    [Range(0f, 1f)]
    public float alpha;

    private void OnEnable()
    {
        // Blue is used when the world manager has no theme colors.
        Color _colorApply = Color.blue;
        if(SharedData.worldManager.themeDataColors!=null)
            _colorApply = SharedData.worldManager.themeDataColors.thumbsColor;
        // Adds 0.3 to red, green and blue but nothing to alpha: theme (0.2, 0.4, 0.6) with alpha
        // 0.5 becomes (0.5, 0.7, 0.9, 0.5).
        Color _brightness = new Color (0.3f, 0.3f, 0.3f, 0);
        
        if (image) 
        image.color = new Color (_colorApply.r, _colorApply.g, _colorApply.b, alpha) + _brightness;
         if(images.Length>0){
            Color _colorApply2 = new Color (_colorApply.r, _colorApply.g, _colorApply.b, alpha) + _brightness;

            foreach(Image _image in images)
            _image.color = _colorApply2;
        }

        if (spriteRenderer)
            spriteRenderer.color = new Color(_colorApply.r, _colorApply.g, _colorApply.b, alpha) + _brightness;
    }

}
