/*
 * Tints a stick-man figure with one colour, either in the world through its SpriteRenderers or in
 * the UI through its Images. Each method walks the body and torso arrays of its own kind and
 * leaves the other kind untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddOutfitStickMan : MonoBehaviour
{
	public void SetSkinStickMan(Color color)
	{
		for (int i = 0; i < this.spriteBody.Length; i++)
		{
			this.spriteBody[i].color = color;
		}
		for (int j = 0; j < this.torsoSprite.Length; j++)
		{
			this.torsoSprite[j].color = color;
		}
	}

	public void SetSkinStickManUI(Color color)
	{
		for (int i = 0; i < this.imgBody.Length; i++)
		{
			this.imgBody[i].color = color;
		}
		for (int j = 0; j < this.torsoImg.Length; j++)
		{
			this.torsoImg[j].color = color;
		}
	}

	public SpriteRenderer[] spriteBody;

	public Image[] imgBody;

	public SpriteRenderer[] torsoSprite;

	public Image[] torsoImg;

	public Transform[] body;

	public OufitController outfit;
}
