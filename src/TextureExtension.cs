using UnityEngine;
using System.Collections.Generic;

public static class TextureExtension
{
	/// <summary>
	/// Fills every pixel joined side by side to (x, y) that has its colour, and returns how many
	/// pixels it filled.
	/// </summary>
	public static int FloodFillArea(this Texture2D texture, int x, int y, Color fillColor)
	{
		int width = texture.width, height = texture.height;
		if (x < 0 || y < 0 || x >= width || y >= height)
			return 0;
		Color target = texture.GetPixel(x, y);
		if (target == fillColor)
			return 0;
		int filled = 0;
		Stack<int> open = new Stack<int>();
		open.Push(y * width + x);
		while (open.Count > 0) {
			int p = open.Pop();
			int px = p % width, py = p / width;
			if (texture.GetPixel(px, py) != target)
				continue;
			texture.SetPixel(px, py, fillColor);
			filled++;
			if (px > 0) open.Push(p - 1);
			if (px < width - 1) open.Push(p + 1);
			if (py > 0) open.Push(p - width);
			if (py < height - 1) open.Push(p + width);
		}
		return filled;
	}
}
