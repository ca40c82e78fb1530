/*
 * Assigns sprites to the level header and the combo images once on Start, through
 * GameManager.SetImageSprite, passing true as the third argument for every image.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : MonoBehaviour
{
	public Image levelHead;
	public Image combo;
	public Image combo0;
	public Image combo1;
	public Image combo2;
	public Image combo3;
	public Image combo4;
	public Image combo5;
	public Image combo6;
	public Image combo7;

    void Start()
		{
			var manager= MonoSingleton<GameManager>.Instance();
			manager.SetImageSprite(levelHead,"Image_00027", true);
			manager.SetImageSprite(combo,"Image_00029", true);
			// combo0 to combo7 get consecutive keys, from "Image_00030" up to "Image_00037".
			manager.SetImageSprite(combo0,"Image_00030", true);
			manager.SetImageSprite(combo1,"Image_00031", true);
			manager.SetImageSprite(combo2,"Image_00032", true);
			manager.SetImageSprite(combo3,"Image_00033", true);
			manager.SetImageSprite(combo4,"Image_00034", true);
			manager.SetImageSprite(combo5,"Image_00035", true);
			manager.SetImageSprite(combo6,"Image_00036", true);
			manager.SetImageSprite(combo7,"Image_00037", true);
		}
}
