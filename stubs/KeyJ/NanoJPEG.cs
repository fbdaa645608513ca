// Stand-in for KeyJ.NanoJPEG, the JPEG decoder that UniversalSerializer calls. It is outside code and
// is not part of this project: the decoding is handed to the NuGet package StbImageSharp.
using System;
using StbImageSharp;

namespace KeyJ {

	public enum nj_result_t {
		NJ_OK, NJ_NO_JPEG, NJ_SYNTAX_ERROR
	}

	public class NanoJPEG {

		ImageResult image;

		/// <summary>
		/// Decodes to RGB, three bytes a pixel, rows from top to bottom.
		/// </summary>
		public nj_result_t njDecode(byte[] jpeg) {

			image = null;
			// A JPEG starts with the SOI marker FF D8.
			if (jpeg.Length < 2 || jpeg[0] != 0xFF || jpeg[1] != 0xD8) {
				return nj_result_t.NJ_NO_JPEG;
			}
			try {
				image = ImageResult.FromMemory(jpeg, ColorComponents.RedGreenBlue);
			}
			catch (Exception) {
				return nj_result_t.NJ_SYNTAX_ERROR;
			}
			return nj_result_t.NJ_OK;
		}

		public int njGetWidth() {
			return image.Width;
		}

		public int njGetHeight() {
			return image.Height;
		}

		public byte[] njGetImage() {
			return image.Data;
		}
	}
}
