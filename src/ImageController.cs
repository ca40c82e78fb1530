/*
 * Lazily created singleton that loads a prefab from Resources under Image/<language>/ and returns
 * its SpriteRenderer's sprite.
 */
using UnityEngine;

public class ImageController
{
    private static ImageController instance;

    private string path;
    public static ImageController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ImageController();
            }
            return instance;
        }
    }
    
    private ImageController()
    {
        this.path = "Image/{0}/";
    }

    public Sprite GetSpriteResource(LanguageID id, string index)
    {
        GameObject image = Resources.Load<GameObject>(string.Format(path, id) + index);
        // Falls back to the Chinese folder when that language has no prefab by this name, and
        // returns null if neither folder has one.
        if (!image)
        {
            image = Resources.Load<GameObject>("Image/Chinese/" + index);
        }
        if (image)
        {
            return image.GetComponent<SpriteRenderer>().sprite;
        }
        
        return null;
    }
    

}
