/*
 * Marks one profile icon in the change-icon grid as equipped by showing or hiding its equipped
 * image.
 */
using UnityEngine;

public class LFPopupChangeUserIconItem : MonoBehaviour 
{
    public UISprite iconImage;
    public GameObject selectedImage;
    public GameObject equipedImage;

    public void SetImage(string racecode)
    {
    }

    public void RefreshIcon(bool isequip)
    {
        equipedImage.SetActive (isequip);
    }
}
