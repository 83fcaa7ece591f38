using System.IO;
using UnityEngine;
using Xunit;
using static AllInOneParser;
using static AllInOneParser.SlideShowARClass;

namespace Tests
{
	/// <summary>The records the jobs read and write, through the JSON replacement.</summary>
	public class ParserTests
	{
		public ParserTests() { Engine.Reset(); }

		static TargetARParser RoundTrip(TargetARParser p) => (TargetARParser)new JSON { serialized = ((JSON)p).serialized };

		[Fact]
		public void TargetRecordKeepsItsNestedModelDetailsAndTransforms()
		{
			var target = new TargetARParser("3D", "", "car", true, "", false, "", "http://b/car.android.unity3d", "Car", "http://b/x.dll", "x.dll",
				new[] { "Spin", "Drive" }, true, "http://fb", false, "", false, "", false, "", false, "", true, "http://c", "http://c/icon.png", ".mp4",
				3, "http://img", "http://web", "Run", new Vector3(1, 2, 3), new Vector3(2, 2, 2), Quaternion.Euler(0, 90, 0), new Vector3(0.5f, 0.5f, 0.5f));
			string text = ((JSON)target).serialized;
			Assert.Contains("\"3dDetails\":{\"bundleUrl\":\"http://b/car.android.unity3d\"", text);

			TargetARParser back = RoundTrip(target);
			Assert.Equal(new[] { "Spin", "Drive" }, back.getClassName());
			Assert.Equal(3, back.getTypeIndex());
			Assert.Equal("http://web", back.getWebUrl());
			Assert.True(back.getShowFacebook() && back.getShowCustom() && !back.getShowTwitter());
			Assert.Equal(new Vector3(1, 2, 3), back.getPosition());
			Assert.Equal(new Vector3(2, 2, 2), back.getScale());
			Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), back.getSavedScale());
			Assert.Equal(90f, back.getRotation().eulerAngles.y, 3);
		}

		[Fact]
		public void AllInOneRecordReadsItsFiveListsAndNestedSlides()
		{
			const string text = @"{""targetDetails"":{""arType"":""AllInOne"",""targetName"":""t"",
				""videosAR"":[{""name"":""v"",""videoUrl"":""http://v.mp4"",""position"":{""x"":1,""y"":0,""z"":0}}],
				""backgroundImage"":[{""name"":""b 1"",""version"":2,""imageUrl"":""http://b.png""},{""name"":""b2""}],
				""webLink"":[],""audioAR"":[{""name"":""a""}],
				""slideShowAR"":[{""interval"":4,""slides"":[{""id"":""s1"",""imageUrl"":""http://s1.png"",""version"":1},{""id"":""s2"",""version"":""3""}]}]}}";
			var p = (AllInOneParser)new JSON { serialized = text }.ToJSON("targetDetails");
			Assert.Equal("AllInOne", p.getArType());
			Assert.Single(p.getVideoArClass());
			Assert.Equal(new Vector3(1, 0, 0), p.getVideoArClass()[0].getPosition());
			Assert.Equal(2, p.getBgImageClass().Length);
			Assert.Equal(2, p.getBgImageClass()[0].getVersion());
			Assert.Empty(p.getWebLinkClass());
			Assert.Single(p.getAudioARClass());
			Slides[] slides = p.getSlideShowARClass()[0].GetSlides();
			Assert.Equal(new[] { "s1", "s2" }, new[] { slides[0].getID(), slides[1].getID() });
			Assert.Equal(3, slides[1].getVersion());
		}

		[Fact]
		public void CatalogueSavedVideoAndSaved3DArraysReadBackUnderTheirHeaders()
		{
			var client = new ClientCatalogueJSONParser("1", "Acme", "http://l.png", "ak", "sk", "http://t/", true, "http://p.png", "", "", false);
			var c = ClientCatalogueJSONParser.Array(new JSON { serialized = "{\"clientCatalogue\":[" + ((JSON)client).serialized + "]}" }.ToArray<JSON>("clientCatalogue"))[0];
			Assert.Equal(("Acme", "sk", "http://t/", true, false), (c.getClientName(), c.getSecreteKey(), c.getTargetFileUrl(), c.getEnableMyTheme(), c.getIsActive()));

			JSON videos = SavedVideoParser.toJSON(new[] { new SavedVideoParser("http://v1", "http://t1", true, "one", "Acme"), new SavedVideoParser("http://v2", "http://t2", false, "two", "") });
			SavedVideoParser[] v = SavedVideoParser.Array(new JSON { serialized = videos.serialized }.ToArray<JSON>("savedVideosDetails"));
			Assert.Equal(("two", "http://t2", false), (v[1].getTargetName(), v[1].getTextureUrl(), v[1].getIsVideoDownloaded()));

			var model = new Saved3DParser("3D", "car", "http://b", "Car", "", "", new string[0], 2, "", "", "Run", Vector3.one, new Vector3(3, 3, 3), Quaternion.identity, new Vector3(0.2f, 0.2f, 0.2f));
			Saved3DParser[] m = Saved3DParser.Array(new JSON { serialized = Saved3DParser.toJSON(new[] { model }).serialized }.ToArray<JSON>("saved3DDetails"));
			Assert.Equal(("car", 2, "Run"), (m[0].getTargetName(), m[0].getTypeIndex(), m[0].getAnimationName()));
			Assert.Equal(new Vector3(0.2f, 0.2f, 0.2f), m[0].getSavedScale());
		}

		[Fact]
		public void AdminDetailsAndTheSplashFileReadBack()
		{
			var admin = (AdminParser)new JSON { serialized = "{\"adminDetails\":" + ((JSON)new AdminParser("4", "http://cat", "http://t/", true)).serialized + "}" }.ToJSON("adminDetails");
			Assert.Equal(("4", "http://cat", "http://t/", true), (admin.getVersion(), admin.getClientCatalogueUrl(), admin.getTargetUrlDefault(), admin.getIsHelpViwed()));

			string dir = Path.Combine(Path.GetTempPath(), "splash-" + System.Guid.NewGuid().ToString("N"));
			Application.persistentDataPath = dir;
			SplashScreenFileOperation.getInstance().WriteDetailsToFile(true, "Acme", "ak", "sk");
			var saved = (AppConstantsParser)new JSON { serialized = File.ReadAllText(Path.Combine(dir, "splashScreen")) }.ToJSON("splashScreenDetails");
			Assert.Equal((true, "Acme", "ak", "sk"), (saved.getIsDefault(), saved.getCurrentClientName(), saved.getAccessKey(), saved.getSecreteKey()));
			Directory.Delete(dir, true);
		}
	}
}
