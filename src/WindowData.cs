using UnityEngine;

public class WindowData
{
}

public class Banner
{
		public Texture2D texture;
		public string url;
}
