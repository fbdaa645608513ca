/*
 * Round-trips a small serializable save record through the XML and binary forms, both in memory
 * and through temporary files. It also checks that Clone makes a deep copy, that JPEG data decodes
 * to a texture, and that each file-based call throws in the web player without creating a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// The list field lets a deep copy be told apart from a shallow one.
/// </summary>
[Serializable]
public class SaveGame {
	public string player;
	public int level;
	public List<int> scores = new List<int>();
}

/// <summary>
/// Has no [Serializable], so Clone can be shown to reject it.
/// </summary>
public class NotSerializable {
}

public class SerializerTests : EngineTest {

	static SaveGame Sample() {
		return new SaveGame { player = "ada", level = 3, scores = new List<int> { 10, 20 } };
	}

	static void Same(SaveGame expected, SaveGame actual) {
		Assert.Equal((expected.player, expected.level), (actual.player, actual.level));
		Assert.Equal(expected.scores, actual.scores);
	}

	[Fact]
	public void XmlRoundTripsThroughAFile() {
		var path = Path.GetTempFileName();
		UniversalSerializer.DumpXMLFile(path, Sample());
		Assert.Contains("<player>ada</player>", File.ReadAllText(path));
		Same(Sample(), UniversalSerializer.LoadXMLFile<SaveGame>(path));
		File.Delete(path);
	}

	[Fact]
	public void BinaryRoundTripsAndCloneIsADeepCopy() {
		Same(Sample(), UniversalSerializer.LoadBin<SaveGame>(UniversalSerializer.DumpBin(Sample())));
		var path = Path.GetTempFileName();
		UniversalSerializer.DumpBinFile(path, Sample());
		Same(Sample(), UniversalSerializer.LoadBinFile<SaveGame>(path));
		File.Delete(path);

		var source = Sample();
		// Adding to the copy's list leaves the source unchanged, so the list is copied as well;
		// cloning null gives null.
		var copy = UniversalSerializer.Clone(source);
		copy.scores.Add(30);
		Same(Sample(), source);
		Assert.Null(UniversalSerializer.Clone<SaveGame>(null));
	}

	[Fact]
	public void LoadBinGivesNullForAnotherTypeAndCloneRefusesANonSerializableOne() {
		// Binary data holding another type loads as null rather than throwing, while a type
		// without [Serializable] makes Clone throw ArgumentException.
		Assert.Null(UniversalSerializer.LoadBin<SaveGame>(UniversalSerializer.DumpBin(new List<int> { 1 })));
		Assert.Throws<ArgumentException>(() => UniversalSerializer.Clone(new NotSerializable()));
	}

	[Fact]
	public void JpegDecodesToATextureWithItsFirstRowAtTheTop() {
		// The 8×8 image is checked for red on its top row and blue on its bottom; the top row is y
		// 7.
		var jpeg = Convert.ToBase64String(File.ReadAllBytes("redblue.jpg"));
		var texture = UniversalSerializer.Base64JpegToTexture(jpeg);
		Assert.Equal((8, 8), (texture.width, texture.height));
		var top = texture.GetPixel(3, 7);
		var bottom = texture.GetPixel(3, 0);
		Assert.True(top.r > 0.9f && top.b < 0.1f && bottom.b > 0.9f && bottom.r < 0.1f);

		// Bytes that are not a JPEG at all, or a JPEG start marker followed by junk, give null.
		Assert.Null(UniversalSerializer.JpegToTexture(Encoding.ASCII.GetBytes("not a jpeg")));
		Assert.Null(UniversalSerializer.JpegToTexture(new byte[] { 0xFF, 0xD8, 0, 1, 2 }));
	}

	[Fact]
	public void FileFormsThrowInTheWebPlayer() {
		Application.isWebPlayer = true;
		var path = Path.Combine(Path.GetTempPath(), "webplayer.bin");
		// Every file form throws InvalidOperationException, and the final check confirms no file
		// was created at the path.
		Assert.Throws<InvalidOperationException>(() => UniversalSerializer.DumpXMLFile(path, Sample()));
		Assert.Throws<InvalidOperationException>(() => UniversalSerializer.LoadXMLFile<SaveGame>(path));
		Assert.Throws<InvalidOperationException>(() => UniversalSerializer.DumpBinFile(path, Sample()));
		Assert.Throws<InvalidOperationException>(() => UniversalSerializer.LoadBinFile<SaveGame>(path));
		Assert.False(File.Exists(path));
	}
}
