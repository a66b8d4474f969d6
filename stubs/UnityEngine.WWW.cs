// Stand-in for Unity's WWW (UnityEngine): reads local files (plain paths and file:// URLs) at once; no network. The
// texture gets the image's size (PNG/JPEG header); a failed load gives Unity's 8x8 "missing" texture.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class WWW
	{
		readonly byte[] data;

		public WWW(string url)
		{
			try
			{
				string path = url;
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) path = new Uri(url).LocalPath;
				else if (url.Contains("://")) throw new IOException("Cannot connect to destination host");
				data = File.ReadAllBytes(path);
			}
			catch (Exception e) { error = e.Message; }
		}

		public bool isDone { get { return true; } }
		public string error { get; private set; }

		public Texture2D texture
		{
			get
			{
				int w, h;
				if (data == null || !ImageSize(data, out w, out h)) { w = 8; h = 8; }
				return new Texture2D(w, h);
			}
		}

		static bool ImageSize(byte[] b, out int w, out int h)
		{
			w = h = 0;
			if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
			{
				w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
				h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
				return true;
			}
			if (b.Length < 4 || b[0] != 0xFF || b[1] != 0xD8) return false;
			for (int i = 2; i + 9 < b.Length;)
			{
				if (b[i] != 0xFF) return false;
				byte marker = b[i + 1];
				int len = (b[i + 2] << 8) | b[i + 3];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					h = (b[i + 5] << 8) | b[i + 6];
					w = (b[i + 7] << 8) | b[i + 8];
					return true;
				}
				i += 2 + len;
			}
			return false;
		}
	}
}
