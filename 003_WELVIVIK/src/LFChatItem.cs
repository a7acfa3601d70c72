/*
 * Sizes a chat bubble and its click area to the text it shows.
 */
using UnityEngine;

public class LFChatItem : MonoBehaviour {

    public UISprite background;
    public UILabel chatLabel;

    public void Set(string text)
    {
        chatLabel.text = text;
        // printedSize is read after setting the text, so it measures the new string, e.g. 300x40
        // gives a 360x50 background.
        Vector2 size = chatLabel.printedSize;

        background.width = (int)size.x + 60;
        background.height = (int)size.y + 10;

        BoxCollider col = GetComponent<BoxCollider>();
        col.size = new Vector3(600.0f, background.height);
        // Shifting the centre down by half the height makes the box span from the top edge down to
        // y = -height.
        col.center = Vector3.down * background.height * 0.5f;
    }

    // Update is called once per frame
    void Update () {
	
	}
}
