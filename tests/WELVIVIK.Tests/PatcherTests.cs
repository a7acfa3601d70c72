/*
 * Checks NXPatcherCommon on its own: initialised over a temp directory holding one file, it
 * resolves a present name to its full path and an absent one to null, and loads a bundle only from
 * a present file.
 */
using System;
using System.IO;
using Cyletix.Pub;
using UnityEngine;
using Xunit;

namespace WELVIVIK.Tests
{
	public class PatcherTests
	{
		[Fact]
		public void CommonResolvesAndLoadsFilesOfItsResourceDirectory()
		{
			string dir = Path.Combine(Path.GetTempPath(), "pub-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "total"), "bundle");
			NXPatcherCommon common = new GameObject().AddComponent<NXPatcherCommon>();
			common.Init(new NXPatcherConfig(), dir, "AssetBundles");

			Assert.Equal(Path.Combine(dir, "total"), common.GetFilePath("total"));
			Assert.Null(common.GetFilePath("missing"));
			AssetBundle bundle;
			common.LoadFromFile("total", out bundle);
			Assert.NotNull(bundle);
			common.LoadFromFile("missing", out bundle);
			Assert.Null(bundle);
		}
	}
}
