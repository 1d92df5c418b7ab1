using StbImageSharp;
using UnityEngine;

/// <summary>
/// Decodes a GIF's first frame (through StbImageSharp) into an RGBA32 Texture2D.
/// </summary>
public class GifDecoder
{
	public Texture2D decode2Texture2D(byte[] gif)
	{
		ImageResult image = ImageResult.FromMemory(gif, ColorComponents.RedGreenBlueAlpha);
		Texture2D tex = new Texture2D(image.Width, image.Height, TextureFormat.RGBA32, false);
		for (int y = 0; y < image.Height; y++)
		{
			for (int x = 0; x < image.Width; x++)
			{
				int i = (y * image.Width + x) * 4;
				// The image's top row is the texture's last row.
				tex.SetPixel(x, image.Height - 1 - y, new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f));
			}
		}
		tex.Apply();
		return tex;
	}
}
